/*
 * Reference point facet with a single settable AbsoluteZ value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointAbsoluteZBasedInternal
    {
        double AbsoluteZ { get; set; }
    }
}
