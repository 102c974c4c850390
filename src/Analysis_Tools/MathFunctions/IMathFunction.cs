/*
 * A real function of one real variable, used as the fitter's basis.
 */
namespace AnalysisToolsCSharp {
    public interface IMathFunction
    {
        double f(double x);
    }
}
