
/*
 * Demonstrates the library by solving a three-by-three linear system, fitting a quadratic to five
 * noisy points with basis functions the caller supplies, and printing the complex roots of sample
 * linear, quadratic, cubic and quartic polynomials. Each step builds its own objects and writes
 * its result to the console, so no state passes between steps.
 */
namespace AnalysisToolsCSharp.Example {
    using System;

    // The caller's own basis function x^n, handed to LeastSquaresFitter.
    class Power : IMathFunction
    {
        int n;
        public Power(int n) { this.n = n; }
        /// <summary>
        /// Math.Pow(x, 0) returns 1 even for x = 0, so Power(0) serves as the constant term of the
        /// fit.
        /// </summary>
        public double f(double x) { return Math.Pow(x, n); }
    }

    class Program
    {
        static void Print(string name, Complex[] roots)
        {
            Console.Write(name + ":");
            // The sign is chosen from the imaginary part and its absolute value is printed, so -2
            // + -1i prints as "-2 - 1i"; "0.####" rounds to four decimals and drops trailing
            // zeros.
            foreach (Complex z in roots) Console.Write("  " + z.r.ToString("0.####") + (z.i < 0 ? " - " : " + ") + Math.Abs(z.i).ToString("0.####") + "i");
            Console.WriteLine();
        }

        static void Main()
        {
            // The top-left entry is zero; the solution x = 1, y = 2, z = 3 satisfies all three
            // equations (4 + 3 = 7, 1 + 2 + 3 = 6, 2 + 2 + 9 = 13).
            double[,] A = { { 0, 2, 1 }, { 1, 1, 1 }, { 2, 1, 3 } };
            double[] x = new LUDSolver().Solve(A, new double[] { 7, 6, 13 });
            Console.WriteLine("LUDSolver: 2y + z = 7, x + y + z = 6, 2x + y + 3z = 13 gives x = " + string.Join(", ", x));

            LeastSquaresFitter fitter = new LeastSquaresFitter(new IMathFunction[] { new Power(0), new Power(1), new Power(2) });
            fitter.AddMultipleDataPoints(new double[] { 0, 1, 2, 3, 4 }, new double[] { 1.1, 5.9, 17.2, 33.8, 57.1 });
            double[] c = fitter.FitData();
            Console.WriteLine("LeastSquaresFitter over 1, x, x^2: coefficients " + string.Join(", ", Array.ConvertAll(c, (v) => v.ToString("0.####"))) + "; yHat(5) = " + fitter.yHat(5).ToString("0.####"));

            Print("2x - 4 = 0", PolynomialSolver.SolveLinear(2, -4));
            Print("x^2 + 2x + 5 = 0", PolynomialSolver.SolveQuadratic(1, 2, 5));
            Print("x^3 - 1 = 0", PolynomialSolver.SolveCubic(1, 0, 0, -1));
            Print("x^4 - 10x^3 + 35x^2 - 50x + 24 = 0", PolynomialSolver.SolveQuartic(1, -10, 35, -50, 24));
        }
    }
}
