namespace AnalysisToolsCSharp {
    public partial class LUDSolver
    {
        const double TINY = 1e-20;
        public double[] Solve(double[,] A, double[] B)
        {
            int n = B.Length;
            double[,] _A = new double[n + 1, n + 1];
            double[] _b = new double[n + 1];
            int[]    indx = new int[n + 1];
            double d = 0.0;
            for (int i = 1; i <= n; i++)
            {
                for (int j = 1; j <= n; j++)
                {
                    _A[i, j] = A[i - 1, j - 1];
                    _b[i] = B[i - 1];
                }
            }
            ludcmp(ref _A, n, ref indx, ref d);
            if (d == 0)
            {
                // Handle singularity
                return null;
            }
            lubksb(ref _A, n, ref indx, ref _b);
            double[] x = new double[n];
            for (int i = 0; i < n; i++) x[i] = _b[i + 1];
            return x;
        }
        private void lubksb(ref double[,] a, int n, ref int[] indx, ref double[] b)
        {
            int i, ii = 0, ip, j;
            double sum;
            for (i = 1; i <= n; i++)
            {
                ip = indx[i];
                sum = b[ip];
                b[ip] = b[i];
                if (ii != 0)
                {
                    for (j = ii; j <= i - 1; j++) sum -= a[i, j] * b[j];
                }
                else if (sum != 0) ii = i;
                b[i] = sum;
            }
            for (i = n; i >= 1; i--)
            {
                sum = b[i];
                for (j = i + 1; j <= n; j++) sum -= a[i, j] * b[j];
                b[i] = sum / a[i, i];
            }
        }
    }
}
