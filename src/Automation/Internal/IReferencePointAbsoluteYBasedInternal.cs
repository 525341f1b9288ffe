/*
 * Reference point facet with a single settable AbsoluteY value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointAbsoluteYBasedInternal
    {
        double AbsoluteY { get; set; }
    }
}
