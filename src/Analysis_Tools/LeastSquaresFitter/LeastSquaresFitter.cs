/*
 * Fits a linear combination of the supplied basis functions to data by least squares. Each added
 * point accumulates into the normal equations, with sums of fk·fj in A and fk·y in B, filling only
 * the lower triangle. FitData mirrors that triangle to the upper half, solves with LUDSolver and
 * keeps the coefficients for yHat.
 */
namespace AnalysisToolsCSharp {
    public class LeastSquaresFitter {
        
        int Length;
        IMathFunction[] Functions;

        double[,] A;
        double[] B;
        double[] FitCoeffs;

        public LeastSquaresFitter(IMathFunction[] FunctionSpace)
		{
            Length = FunctionSpace.Length;
            Functions = FunctionSpace;
            A = new double[Length, Length];
            B = new double[Length];
		}

        public void AddDataPoint(double x, double y)
        {
            for (int k = 0; k < Length; k++)
            {
                double fk = Functions[k].f(x);
                // With basis 1 and x, points (0,1) and (1,3) give A = [[2,1],[1,1]] and B = [4,3],
                // so FitData returns [1,2], that is, y = 1 + 2x.
                for (int j = 0; j <= k; j++) A[k, j] += fk * Functions[j].f(x);
                B[k] += fk * y;
            }
        }
        public void AddMultipleDataPoints(double[] x, double[] y)
        {
            // Mismatched lengths add nothing and report no error.
            if (x.Length != y.Length) return;
            for (int i = 0; i < x.Length; i++) AddDataPoint(x[i], y[i]); 
        }
        private void CopyAcrossDiagonal()
        {
            for (int i = 1; i < Length; i++) for (int j = 0; j < i; j++) A[j, i] = A[i, j];
        }
        public double[] FitData()
        {
            CopyAcrossDiagonal();
            LUDSolver solver = new LUDSolver();
            // This is null when the solver finds a zero row, for example when a basis function is
            // zero at every added point.
            FitCoeffs = solver.Solve(A, B);
            return FitCoeffs;
        }
        public double yHat(double x){
            // Also returns 0 after a fit that returned null.
            if (FitCoeffs == null) return 0;
            double sum = 0;
            for (int k = 0; k < Length; k++) sum += FitCoeffs[k] * Functions[k].f(x);
            return sum;
        }
    }
}
