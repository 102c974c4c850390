
/*
 * Complex numbers are held as public real and imaginary parts, and each operator builds a new
 * instance instead of changing its operands. Sqrt accepts only a real argument, and Pow works in
 * polar form.
 */
namespace AnalysisToolsCSharp {
    using System;

    public class Complex
    {
        public double r;
        public double i;

        public Complex(double re, double im)
        {
            r = re; i = im;
        }

        /// <summary>
        /// The cast is explicit, so a double must be written as (Complex)x before it mixes with
        /// Complex values.
        /// </summary>
        public static explicit operator Complex(double x) { return new Complex(x, 0); }

        public static Complex operator +(Complex a, Complex b) { return new Complex(a.r + b.r, a.i + b.i); }
        public static Complex operator -(Complex a, Complex b) { return new Complex(a.r - b.r, a.i - b.i); }
        public static Complex operator -(Complex a) { return new Complex(-a.r, -a.i); }
        public static Complex operator *(Complex a, Complex b) { return new Complex(a.r * b.r - a.i * b.i, a.r * b.i + a.i * b.r); }
        /// <summary>
        /// Only double-times-Complex is defined, so the scalar must be on the left.
        /// </summary>
        public static Complex operator *(double x, Complex a) { return new Complex(x * a.r, x * a.i); }
        public static Complex operator /(Complex a, Complex b)
        {
            // Division multiplies by the conjugate of b and divides by |b|^2; for (1+2i)/(1+i),
            // den = 2 and the result is 1.5 + 0.5i.
            double den = b.r * b.r + b.i * b.i;
            return new Complex((a.r * b.r + a.i * b.i) / den, (a.i * b.r - a.r * b.i) / den);
        }

        public static Complex Sqrt(double x)
        {
            if (x < 0) return new Complex(0, Math.Sqrt(-x));
            return new Complex(Math.Sqrt(x), 0);
        }
        public static Complex Pow(Complex z, double p)
        {
            double mod = Math.Pow(Math.Sqrt(z.r * z.r + z.i * z.i), p);
            // Atan2 returns the principal angle, so fractional powers give the principal root:
            // Pow(-8, 1/3) yields about 1 + 1.732i, not -2.
            double arg = p * Math.Atan2(z.i, z.r);
            return new Complex(mod * Math.Cos(arg), mod * Math.Sin(arg));
        }
    }
}
