/*
 * Four spline coefficients named A to D, where A alone is read-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISplineParameterInternal
    {
        double A { get; }
        double B { get; set; }
        double C { get; set; }
        double D { get; set; }
    }
}
