/*
 * Concrete barrier geometry whose height, width and type are read-only, leaving the initial offset
 * as the only settable value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeGeometryConcreteBarrierInternal
    {
        double Height { get; }
        double InitialOffset { get; set; }
        GeometryTypesInternal Type { get; }
        double Width { get; }
    }
}
