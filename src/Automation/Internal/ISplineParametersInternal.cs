/*
 * Read-only X and Y spline parameter sets, each holding coefficients A to D.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISplineParametersInternal
    {
        ISplineParameterInternal X { get; }
        ISplineParameterInternal Y { get; }
    }
}
