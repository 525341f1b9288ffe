/*
 * Reference point facet made of a single settable Y coordinate.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointYBasedInternal
    {
        double Y { get; set; }
    }
}
