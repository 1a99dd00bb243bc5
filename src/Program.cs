/*
 * Main fills an EquationsMatrix, automatically when a size is given as the first argument and from
 * the console otherwise, then prints it, solves it and prints each root as x1, x2 and so on.
 */
namespace slarGauss
{
    class Program
    {
        static void Main(string[] args)
        {
            EquationsMatrix equations = new EquationsMatrix();
            if (args.Length > 0)
            {
                // A first argument that is not an integer makes int.Parse throw before anything is
                // printed.
                equations.AutoSetMatrix(int.Parse(args[0]));
            }
            else
            {
                equations.SetMatrixInConsole();
            }
            equations.PrintMatrix();
            double[] roots = equations.FindRoots();
            equations.PrintSolution();
            for (int i = 0; i < roots.Length; i++)
            {
                System.Console.WriteLine("x{0} = {1}", i + 1, roots[i]);
            }
        }
    }
}
