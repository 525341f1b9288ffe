/*
 * Reference point facet made of a single settable Z coordinate.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointZBasedInternal
    {
        double Z { get; set; }
    }
}
