/*
 * Continuous shape object with settable description, ID, name and offset. It has a read-only
 * geometry, node collection, object-typed position and shape type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeContinuousObject
    {
        string Description { get; set; }
        IMAShapeGeometry Geometry { get; }
        int ID { get; set; }
        string Name { get; set; }
        IMANodes Nodes { get; }
        double Offset { get; set; }
        object Position { get; }
        ShapeTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
