/*
 * Reference point facet with one settable relative offset, RelativeX.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointRelativeXBasedInternal
    {
        double RelativeX { get; set; }
    }
}
