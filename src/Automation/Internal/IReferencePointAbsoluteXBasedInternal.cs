/*
 * Reference point facet with a single settable AbsoluteX value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointAbsoluteXBasedInternal
    {
        double AbsoluteX { get; set; }
    }
}
