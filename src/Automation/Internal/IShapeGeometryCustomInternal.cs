/*
 * Custom geometry where, apart from the read-only geometry type, every value can be set: color and
 * type IDs, height, width and initial offset.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeGeometryCustomInternal
    {
        int ColorID { get; set; }
        double Height { get; set; }
        double InitialOffset { get; set; }
        GeometryTypesInternal Type { get; }
        int TypeID { get; set; }
        double Width { get; set; }
    }
}
