/*
 * Reference point facet with one settable relative offset, RelativeZ.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointRelativeZBasedInternal
    {
        double RelativeZ { get; set; }
    }
}
