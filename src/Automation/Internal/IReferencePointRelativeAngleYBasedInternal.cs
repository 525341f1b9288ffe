/*
 * Reference point facet with one settable relative angle, RelativeAngleY.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointRelativeAngleYBasedInternal
    {
        double RelativeAngleY { get; set; }
    }
}
