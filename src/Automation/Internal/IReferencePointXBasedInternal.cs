/*
 * Reference point facet made of a single settable X coordinate.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointXBasedInternal
    {
        double X { get; set; }
    }
}
