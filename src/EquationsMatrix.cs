/*
 * Solves a square system of linear equations by Gauss-Jordan elimination on an augmented matrix
 * with dim rows and dim + 1 columns. The matrix is filled from console input or with random
 * integers, and one of those must run before PrintMatrix or FindRoots. FindRoots copies it into
 * solution, and forward elimination turns each pivot into 1 and clears the entries below it.
 * Backward elimination then clears the entries above each pivot, which leaves the roots in the
 * last column. PrintSolution reads solution, so FindRoots must run first.
 */
using System;
using System.Linq;

namespace slarGauss
{
    class EquationsMatrix
    {
        /// <summary>
        /// Augmented coefficients with the right-hand sides in the last column. Only the two input
        /// methods write it.
        /// </summary>
        private double[,] matrix;
        /// <summary>
        /// Working copy that FindRoots reduces in place.
        /// </summary>
        private double[,] solution;

        public void SetMatrixInConsole()
        {
            int dim = 0;
            int left, top = 0;
            System.Console.Write("Введите количество уравнений (неизвестных): ");
            // int.Parse throws on non-numeric input, and unlike the coefficients this value gets
            // no retry.
            dim = int.Parse(System.Console.ReadLine());
            matrix = new double[dim, dim + 1];

            System.Console.WriteLine("Введите коефициенты уравнений:");
            for (int i = 0; i < dim; i++)
            {
                for (int j = 0; j < dim + 1; j++)
                {
                    // The cursor is saved so that a rejected entry can be blanked and typed again
                    // at the same spot.
                    left = System.Console.CursorLeft;
                    top = System.Console.CursorTop;
                    try
                    {
                        if(j == dim)
                        {
                            System.Console.Write("|");
                        }
                        matrix[i, j] = System.Convert.ToDouble(System.Console.ReadLine());
                        // The cursor moves 8 columns right so a row's entries stay on one line,
                        // unless that would pass the buffer edge.
                        if (left + 8 < System.Console.BufferWidth)
                        {
                            System.Console.SetCursorPosition(left + 8, top);
                        }
                    }
                    catch
                    {
                        System.Console.SetCursorPosition(left, top);
                        System.Console.Write("        ");
                        System.Console.SetCursorPosition(left, top);
                        // This undoes the loop's j++, so the same cell is asked for again.
                        j--;
                    }
                }
                System.Console.SetCursorPosition(0, top + 1);
            }
        }

        public void AutoSetMatrix(int dim)
        {
            matrix = new double[dim, dim + 1];
            Random rnd = new Random();
            for (int i = 0; i < dim; i++)
            {
                for (int j = 0; j < dim + 1; j++)
                {
                    // Next(20) yields 0 to 19, so zero pivots and singular systems can occur.
                    matrix[i, j] = rnd.Next(20);
                }
            }
        }

        public void PrintMatrix()
        {
            for (int i = 0; i < matrix.GetLength(0); i++)
            {
                for (int j = 0; j < matrix.GetLength(1); j++)
                {
                    if (j == matrix.GetLength(1) - 1)
                    {
                        System.Console.Write("|");
                    }
                    System.Console.Write("{0}\t", matrix[i, j]);
                    
                }
                System.Console.WriteLine();
            }
        }

        public void PrintSolution()
        {
            System.Console.WriteLine("\n===========Solution===========");
            for (int i = 0; i < solution.GetLength(0); i++)
            {
                for (int j = 0; j < solution.GetLength(1); j++)
                {
                    // This uses the width of matrix, which equals that of solution because
                    // solution is its clone.
                    if (j == matrix.GetLength(1) - 1)
                    {
                        System.Console.Write("|");
                    }
                    System.Console.Write("{0}\t", solution[i, j]);

                }
                System.Console.WriteLine();
            }
            System.Console.WriteLine("===========Solution===========\n");
        }

        protected void ToTriangleForward()
        {
            // There is one pass per unknown, since the column count is dim + 1.
            for (int i = 0; i < solution.GetLength(1) - 1; i++)
            {
                if(solution[i, i] != 0)
                {
                    ToZero(i);
                }
                else if (solution[i, i] == 0)
                {
                    // The first lower row with a nonzero entry in this column is swapped into the
                    // pivot position.
                    for (int j = i + 1; j < solution.GetLength(0); j++ )
                    {
                        if (solution[j, i] != 0)
                        {
                            EquationMove(j, i);
                            break;
                        }
                    }
                    // If the pivot is still zero, elimination stops and later columns stay
                    // unreduced, but FindRoots still reads the last column.
                    if(solution[i, i] == 0 )
                    {
                        System.Console.WriteLine("No solutions!");
                        return;
                    }
                    else ToZero(i);
                }
            }
        }

        protected void ToTriangleReverse()
        {
            for (int i = solution.GetLength(0) - 1; i >= 0; i--)
            {
                if (solution[i, i] != 0)
                {
                    ToZeroReverse(i);
                }
            }
        }


        protected void EquationMove(int from, int to)
        {
            System.Console.WriteLine("---Moving equation from {0} to {1} position.---", from, to);
            double temp;
            for (int i = 0; i < solution.GetLength(1); i++)
            {
                temp = solution[from, i];
                solution[from, i] = solution[to, i];
                solution[to, i] = temp;
            }
        }

        protected void ToZero(int pos)
        {
            // The pivot is saved first because dividing the row makes solution[pos, pos] equal 1
            // partway through the loop, e.g. [2, 4 | 6] becomes [1, 2 | 3].
            double temp = solution[pos, pos];
            for (int j = pos; j < solution.GetLength(1); j ++)
            {
                solution[pos, j] /= temp;
            }
            // Each lower row subtracts the normalized pivot row times its own entry, e.g. [3, 5 |
            // 7] - 3·[1, 2 | 3] = [0, -1 | -2].
            for (int i = pos + 1; i < solution.GetLength(0); i++)
            {
                temp = solution[i, pos];
                for (int j = pos; j < solution.GetLength(1); j++)
                {
                    solution[i, j] -= solution[pos, j]*temp;
                }
            }
        }

        protected void ToZeroReverse(int pos)
        {
            double temp;
            for (int i = pos - 1; i >= 0; i--)
            {
                // This relies on ToZero having set the pivot to 1, so subtracting temp times the
                // pivot row zeroes solution[i, pos].
                temp = solution[i, pos];
                for (int j = solution.GetLength(1) - 1; j >= 0; j--)
                {
                    solution[i, j] -= solution[pos, j] * temp;
                }
            }
        }

        public double[] FindRoots()
        {
            // Cloning a double[,] copies the values, so matrix keeps the original system.
            solution = (double[,])matrix.Clone();
            double[] roots = new double[solution.GetLength(0)];
            ToTriangleForward();
            ToTriangleReverse();
            for (int i = 0; i < solution.GetLength(0); i++)
            {
                // Once the left block is reduced to identity, the last column holds each unknown's
                // value.
                roots[i] = solution[i, solution.GetLength(1) - 1];
            }
            return roots;
        }

    }
}
