/*
 * Reference point facet with one settable relative angle, RelativeAngleX.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointRelativeAngleXBasedInternal
    {
        double RelativeAngleX { get; set; }
    }
}
