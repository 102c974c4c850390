
/*
 * xUnit tests check LUDSolver on a system with a zero top-left entry and on one with a zero row,
 * LeastSquaresFitter on exact quadratic data and on input arrays of unequal length, and
 * PolynomialSolver roots against expected complex values taken in any order.
 */
namespace AnalysisToolsCSharp.Tests {
    using System;
    using Xunit;

    public class LUDSolverTests
    {
        [Fact]
        public void SolvesSystemNeedingRowInterchange()
        {
            double[,] A = { { 0, 2, 1 }, { 1, 1, 1 }, { 2, 1, 3 } };
            double[] x = new LUDSolver().Solve(A, new double[] { 7, 6, 13 });
            double[] expected = { 1, 2, 3 };
            // The third argument makes Assert.Equal compare both values rounded to nine decimal
            // places.
            for (int i = 0; i < 3; i++) Assert.Equal(expected[i], x[i], 9);
        }

        [Fact]
        public void ZeroRowGivesNull()
        {
            double[,] A = { { 1, 2, 3 }, { 0, 0, 0 }, { 4, 5, 6 } };
            // A zero row makes the matrix singular; Solve is expected to return null rather than
            // throw.
            Assert.Null(new LUDSolver().Solve(A, new double[] { 1, 2, 3 }));
        }
    }

    class Power : IMathFunction
    {
        int n;
        public Power(int n) { this.n = n; }
        public double f(double x) { return Math.Pow(x, n); }
    }

    public class LeastSquaresFitterTests
    {
        static LeastSquaresFitter Quadratic()
        {
            return new LeastSquaresFitter(new IMathFunction[] { new Power(0), new Power(1), new Power(2) });
        }

        [Fact]
        public void FitsQuadraticExactly()
        {
            LeastSquaresFitter fitter = Quadratic();
            // Before any data has been added, yHat is expected to return 0.
            Assert.Equal(0, fitter.yHat(5));
            // y = 1 + 2x + 3x^2 at x = 0..4 gives 1, 6, 17, 34, 57; five exact points for three
            // coefficients leave no residual.
            for (int x = 0; x <= 4; x++) fitter.AddDataPoint(x, 1 + 2 * x + 3 * x * x);
            double[] c = fitter.FitData();
            Assert.Equal(1, c[0], 9); Assert.Equal(2, c[1], 9); Assert.Equal(3, c[2], 9);
            // 1 + 2*5 + 3*25 = 86.
            Assert.Equal(86, fitter.yHat(5), 9);
        }

        [Fact]
        public void UnequalArraysAddNothing()
        {
            LeastSquaresFitter fitter = Quadratic();
            // Four x values against three y values; a null fit shows that no point was stored.
            fitter.AddMultipleDataPoints(new double[] { 0, 1, 2, 3 }, new double[] { 1, 2, 3 });
            Assert.Null(fitter.FitData());
        }
    }

    public class PolynomialSolverTests
    {
        /// <summary>
        /// Each expected root must match a distinct actual root within 1e-6 in both parts, so root
        /// order does not matter.
        /// </summary>
        static void AssertRoots(double[,] expected, Complex[] roots)
        {
            int n = expected.GetLength(0);
            Assert.Equal(n, roots.Length);
            bool[] used = new bool[n];
            for (int e = 0; e < n; e++)
            {
                int k = 0;
                while (k < n && (used[k] || Math.Abs(roots[k].r - expected[e, 0]) > 1e-6 || Math.Abs(roots[k].i - expected[e, 1]) > 1e-6)) k++;
                Assert.True(k < n, "root " + expected[e, 0] + " + " + expected[e, 1] + "i not found");
                // Marking the match used makes a repeated expected root need as many matching
                // actual roots.
                used[k] = true;
            }
        }

        [Fact]
        public void LinearAndQuadraticRoots()
        {
            AssertRoots(new double[,] { { 2, 0 } }, PolynomialSolver.SolveLinear(2, -4));
            // A zero leading coefficient in the linear case is expected to give null.
            Assert.Null(PolynomialSolver.SolveLinear(0, 1));
            AssertRoots(new double[,] { { -1, 2 }, { -1, -2 } }, PolynomialSolver.SolveQuadratic(1, 2, 5));
            // With a = 0 the quadratic solver is expected to return the single linear root.
            AssertRoots(new double[,] { { 2, 0 } }, PolynomialSolver.SolveQuadratic(0, 2, -4));
        }

        [Fact]
        public void CubicRoots()
        {
            AssertRoots(new double[,] { { 1, 0 }, { 2, 0 }, { 3, 0 } }, PolynomialSolver.SolveCubic(1, -6, 11, -6));
            double h = Math.Sqrt(3) / 2;
            // These are the three cube roots of unity.
            AssertRoots(new double[,] { { 1, 0 }, { -0.5, h }, { -0.5, -h } }, PolynomialSolver.SolveCubic(1, 0, 0, -1));
        }

        [Fact]
        public void QuarticRoots()
        {
            AssertRoots(new double[,] { { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 0 } }, PolynomialSolver.SolveQuartic(1, -10, 35, -50, 24));
            // The polynomial factors as (x - 1)(x - 2)(x^2 + 1), giving two real roots and the
            // pair ±i.
            AssertRoots(new double[,] { { 1, 0 }, { 2, 0 }, { 0, 1 }, { 0, -1 } }, PolynomialSolver.SolveQuartic(1, -3, 3, -3, 2));
        }
    }
}
