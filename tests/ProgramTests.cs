/*
 * Runs the program's entry point in-process with the console redirected, then checks the printed
 * lines: solving typed systems, a random system checked against its own printed roots, moving an
 * equation past a zero pivot, and reporting a singular system.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace slarGauss
{
    // Every test that swaps the console stays in this class, so none run at the same time.
    public class ProgramTests
    {
        /// <summary>
        /// The old console streams are restored in finally, so a Main that throws does not leave
        /// later tests writing into a dead StringWriter. Splitting on Environment.NewLine lets
        /// Assert.Contains match whole printed lines exactly.
        /// </summary>
        private static string[] Run(string input, params string[] args)
        {
            TextReader oldIn = System.Console.In;
            TextWriter oldOut = System.Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                System.Console.SetIn(new StringReader(input));
                System.Console.SetOut(output);
                typeof(EquationsMatrix).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                System.Console.SetIn(oldIn);
                System.Console.SetOut(oldOut);
            }
            return output.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void TypedSystemAsksAgainForNonNumberAndPrintsRoots()
        {
            // After "abc" is rejected, the input reads as size 2, then rows 1 1 | 3 and 2 1 | 5,
            // whose solution is x1 = 2, x2 = 1.
            string[] output = Run("2\n1\nabc\n1\n3\n2\n1\n5\n");
            Assert.Contains("x1 = 2", output);
            Assert.Contains("x2 = 1", output);
        }

        [Fact]
        public void RandomSystemPrintsMatrixAndRootsThatSatisfyIt()
        {
            string[] lines = Run("", "2");
            // The first two printed lines are the augmented matrix, so splitting on tabs and '|'
            // gives three numbers per row.
            double[][] a = lines.Take(2).Select(line => line.Split(new[] { '\t', '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(double.Parse).ToArray()).ToArray();
            Assert.All(a, row => Assert.Equal(3, row.Length));
            Assert.All(a.SelectMany(row => row), c => Assert.True(c >= 0 && c <= 19 && c == Math.Floor(c)));
            // A singular random system has no roots to check.
            if (a[0][0] * a[1][1] - a[0][1] * a[1][0] == 0)
            {
                return;
            }
            // Root lines begin with "x", and the text after '=' parses as the value.
            double[] x = lines.Where(line => line.StartsWith("x")).Select(line => double.Parse(line.Split('=')[1])).ToArray();
            Assert.Equal(2, x.Length);
            foreach (double[] row in a)
            {
                // Nine decimal places allow for rounding left by elimination.
                Assert.Equal(row[2], row[0] * x[0] + row[1] * x[1], 9);
            }
        }

        [Fact]
        public void ZeroPivotMovesEquation()
        {
            // Rows 0 1 | 1 and 1 1 | 3 start with a zero pivot, so equation 1 moves up, and then
            // x1 = 2, x2 = 1.
            string[] output = Run("2\n0\n1\n1\n1\n1\n3\n");
            Assert.Contains("---Moving equation from 1 to 0 position.---", output);
            Assert.Contains("x1 = 2", output);
            Assert.Contains("x2 = 1", output);
        }

        [Fact]
        public void SingularSystemSaysNoSolutions()
        {
            // Rows 1 1 | 2 and 1 1 | 3 have equal coefficients but different right sides.
            Assert.Contains("No solutions!", Run("2\n1\n1\n2\n1\n1\n3\n"));
        }
    }
}
