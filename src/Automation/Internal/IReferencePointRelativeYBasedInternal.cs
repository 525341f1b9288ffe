/*
 * Reference point facet with one settable relative offset, RelativeY.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointRelativeYBasedInternal
    {
        double RelativeY { get; set; }
    }
}
