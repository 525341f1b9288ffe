/*
 * Custom geometry in which color ID, height, offset, type ID and width are all settable, unlike
 * the fixed-size barrier geometries; only the geometry type is read-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeGeometryCustom
    {
        int ColorID { get; set; }
        double Height { get; set; }
        double InitialOffset { get; set; }
        GeometryTypesInternal Type { get; }
        int TypeID { get; set; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
