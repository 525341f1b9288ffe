/*
 * Two junction section types: linear tangent and spline.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum JunctionSectionTypesInternal
    {
        LinearTangent,
        Spline
    }
}
