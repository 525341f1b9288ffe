/*
 * Reference point facet with one settable relative angle, RelativeAngleZ.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointRelativeAngleZBasedInternal
    {
        double RelativeAngleZ { get; set; }
    }
}
