/*
 * The two ends of a trajectory shape used when connecting it: start and end.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum ShapeReferenceTypeInternal
    {
        Start,
        End
    }
}
