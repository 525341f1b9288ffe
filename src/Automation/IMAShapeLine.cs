/*
 * Line shape with settable description, ID, name and z-order. It has read-only line properties,
 * nodes, an object-typed position and a shape type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeLine
    {
        bool AddAlias(string PropertyName);
        string Description { get; set; }
        int ID { get; set; }
        IMALineProperty Line { get; }
        string Name { get; set; }
        IMANodes Nodes { get; }
        object Position { get; }
        ShapeTypesInternal Type { get; }
        ZOrderTypesInternal ZOrder { get; set; }
    }
}
