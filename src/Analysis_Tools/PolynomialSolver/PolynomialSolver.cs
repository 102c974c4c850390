/*
 * Finds all roots, complex ones included, of polynomials up to degree four in closed form. Each
 * solver falls back to the next lower degree when its leading coefficient is zero. A call can
 * therefore return fewer roots than its degree, or null once the chain reaches a linear equation
 * with zero slope. The quartic reduces to a resolvent cubic, and the cubic uses Cardano's formulas
 * on the depressed form.
 */
namespace AnalysisToolsCSharp {
    using System;

    public class PolynomialSolver {
        public static Complex[] SolveLinear(double a, double b)
        {
            if (a == 0) return null;
            Complex[] roots = new Complex[1];
            roots[0] = (Complex)(-b / a);
            return roots;
        }
        public static Complex[] SolveQuadratic(double a, double b, double c)
        {
            if (a == 0) return SolveLinear(b, c);
            Complex common = (Complex)(-0.5 * b / a);
            // Example: 1, -3, 2 gives common 1.5 and delta 0.5, so the roots are 2 and 1.
            Complex delta  = Complex.Sqrt(b * b - 4 * a * c) / (Complex)(2 * a);
            Complex[] roots = new Complex[2];
            roots[0] = common + delta; roots[1] = common - delta;
            return roots;
        }
        public static Complex[] SolveCubic(double c3, double c2, double c1, double c0)
        {
            Complex iSqrt3 = new Complex(0, Math.Sqrt(3));
            if (c3 == 0) return SolveQuadratic(c2, c1, c0);
            double b = c2 / c3; double c = c1 / c3; double d = c0 / c3;
            // Substituting x = t - b/3 into the monic cubic gives t³ + q·t + r = 0.
            double q = (3 * c - b * b) / 3;
            double r = (2 * b * b * b - 9 * b * c + 27 * d) / 27;
            double delta = r * r / 4 + q * q * q / 27;
            Complex deltaZ = Complex.Sqrt(delta);
            Complex A, B;
            double t1, t2;
            // When the square root of delta is real, real cube roots are taken and their sign
            // restored, so roots[0] is real. For x³ - 1, q = 0, r = -1 and delta = 0.25, so A = 1,
            // B = 0 and roots[0] = 1.
            if (deltaZ.i == 0)
            {
                t1 = -0.5 * r + deltaZ.r;
                t2 = -0.5 * r - deltaZ.r;
                A = (Complex)Math.Pow(Math.Abs(t1), 1.0 / 3.0);
                B = (Complex)Math.Pow(Math.Abs(t2), 1.0 / 3.0);
                if (t1 < 0) A = A * (Complex)(-1.0);
                if (t2 < 0) B = B * (Complex)(-1.0);
            }
            else
            {
                A = Complex.Pow((Complex)(-0.5 * r) + deltaZ, 1.0 / 3.0);
                B = Complex.Pow((Complex)(-0.5 * r) - deltaZ, 1.0 / 3.0);
            }
            Complex minusBOver3 = (Complex)(-b / 3);
            Complex[] roots = new Complex[3];
            roots[0] = A + B + minusBOver3;
            // The other two roots come from rotating A and B by the complex cube roots of unity,
            // which gives -0.5 ± i·√3/2 for x³ - 1.
            roots[1] = 0.5 * (-(A + B) + (A - B) * iSqrt3) + minusBOver3;
            roots[2] = 0.5 * (-(A + B) - (A - B) * iSqrt3) + minusBOver3;
            return roots;
        }
        public static Complex[] SolveQuartic(double q4, double q3, double q2, double q1, double q0)
        {
            if (q4 == 0) return SolveCubic(q3, q2, q1, q0);
            double b = q3 / q4; double c = q2 / q4; double d = q1 / q4; double e = q0 / q4;
			// Resolvent cubic y³ - c·y² + (bd - 4e)·y + (4ce - b²e - d²) = 0 of the monic quartic
			// x⁴ + b·x³ + c·x² + d·x + e.
			double r = -c;
			double s =  b*d - 4*e;
			double t = -b*b*e + 4*c*e - d*d;
			// Need to solve the associated cubic
			Complex[] cbcRoots = SolveCubic(1.0, r, s, t);
			// Only roots[0] is used. It is real whenever the cubic took its real-delta branch.
			Complex cbcRealRoot = cbcRoots[0];

			Complex Qsquared = (Complex)(0.25*b*b - c) + cbcRealRoot;
			Complex Qsroot   = Complex.Pow(Qsquared, 0.5);
			Complex P1, P2;
			// A zero Q would divide expr2 by zero, so that case uses a form built from the
			// resolvent root and e that needs no division by Q.
			if (Qsroot.r != 0 || Qsroot.i != 0)
			{
                Complex expr1 = (Complex)(0.75 * b * b) - Qsroot * Qsroot - (Complex)(2 * c);
                Complex expr2 = (Complex)(4 * b * c - 8 * d - b * b * b) / (4 * Qsroot);
				Complex Psquared1 = expr1 + expr2;
				Complex Psquared2 = expr1 - expr2;
				P1 = Complex.Pow(Psquared1, 0.5);
				P2 = Complex.Pow(Psquared2, 0.5);
			}
			else
			{
				Complex expr1 = (Complex)(0.75 * b * b - 2 * c);
				Complex expr2 = 2 * Complex.Pow(cbcRealRoot * cbcRealRoot - (Complex)(4 * e), 0.5);
				P1 = Complex.Pow(expr1 + expr2, 0.5);
				P2 = Complex.Pow(expr1 - expr2, 0.5);
			}

			Complex[] qrts = new Complex[4];
			// The roots are -b/4 ± Q/2 ± P/2, with P1 paired with +Q and P2 with -Q.
			Complex base1 = (Complex)(-0.25*b) + 0.5*Qsroot;
			Complex base2 = (Complex)(-0.25*b) - 0.5*Qsroot;
			qrts[0] = base1 + 0.5 * P1;
			qrts[1] = base1 - 0.5 * P1;
			qrts[2] = base2 + 0.5 * P2;
			qrts[3] = base2 - 0.5 * P2;
			return qrts;
		}
	}
}
