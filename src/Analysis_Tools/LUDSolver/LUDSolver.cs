/*
 * Solves a square linear system A·x = B by LU decomposition with scaled partial pivoting. Solve
 * copies the zero-based inputs into one-based working arrays. ludcmp then factors the matrix copy
 * in place, recording row swaps in indx and their parity in d. lubksb replays those swaps on the
 * right-hand side copy and runs the two triangular substitutions. ludcmp must run before lubksb on
 * the same arrays, and the caller's arrays are left unmodified.
 */
namespace AnalysisToolsCSharp {
    using System;

    public class LUDSolver
    {
        /// <summary>
        /// Replaces an exactly zero pivot so the divisions by a[j, j] stay finite.
        /// </summary>
        const double TINY = 1e-20;
        public double[] Solve(double[,] A, double[] B)
        {
            // n comes from B, and only the top-left n×n block of A is read, so A must be at least
            // that large or indexing throws.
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
            // d is zero only when ludcmp finds a row of all zeros. Otherwise it is +1 or -1, and
            // other singular matrices go on with a TINY pivot.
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
        /// <summary>
        /// Crout factorization column by column: entries on and above the diagonal become U, and
        /// entries below become L divided by the pivot, with L's unit diagonal left implicit.
        /// </summary>
        private void ludcmp(ref double[,] a, int n, ref int[] indx, ref double d)
        {
            int i, imax = 0, j, k;
            double big, sum, tmp;
            double[] scale = new double[n + 1];
            d = 1.0;
            for (i = 1; i <= n; i++)
            {
                big = 0.0;
                for (j = 1; j <= n; j++) big = Math.Max(big, Math.Abs(a[i, j]));
                if (big == 0.0) { d = 0; return; }
                // Implicit scaling: a row [2, -4] gets scale 0.25, so candidate pivots are
                // compared relative to their row's largest entry.
                scale[i] = 1.0 / big;
            }
            for (j = 1; j <= n; j++)
            {
                for (i = 1; i < j; i++)
                {
                    sum = a[i, j];
                    for (k = 1; k < i; k++) sum -= a[i, k] * a[k, j];
                    a[i, j] = sum;
                }
                big = 0.0;
                for (i = j; i <= n; i++)
                {
                    sum = a[i, j];
                    for (k = 1; k < j; k++) sum -= a[i, k] * a[k, j];
                    a[i, j] = sum;
                    tmp = scale[i] * Math.Abs(sum);
                    // The >= test lets a later row win a tie, and because big starts at 0, imax is
                    // always set.
                    if (tmp >= big) { big = tmp; imax = i; }
                }
                if (imax != j)
                {
                    for (k = 1; k <= n; k++) { tmp = a[imax, k]; a[imax, k] = a[j, k]; a[j, k] = tmp; }
                    d = -d;
                    // Row j's scale moves with its row to imax. The old scale[j] belongs to the
                    // row now fixed at j and is not read again.
                    scale[imax] = scale[j];
                }
                // lubksb replays these swaps in the same column order.
                indx[j] = imax;
                if (a[j, j] == 0.0) a[j, j] = TINY;
                for (i = j + 1; i <= n; i++) a[i, j] /= a[j, j];
            }
        }
        /// <summary>
        /// Overwrites b with the solution. It first runs forward substitution through the
        /// unit-lower L while undoing the pivot swaps, then back substitution through U.
        /// </summary>
        private void lubksb(ref double[,] a, int n, ref int[] indx, ref double[] b)
        {
            int i, ii = 0, ip, j;
            double sum;
            for (i = 1; i <= n; i++)
            {
                ip = indx[i];
                sum = b[ip];
                b[ip] = b[i];
                // ii is the first index whose value was nonzero, so leading zero terms skip the
                // inner sum.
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
