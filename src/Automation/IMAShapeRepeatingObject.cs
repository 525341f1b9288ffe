/*
 * Repeating object shape with settable rotation angles, description, distance, ID, name and
 * offsets. Its nodes, object-typed position, traffic object type and shape type are read-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeRepeatingObject
    {
        double AngleX { get; set; }
        double AngleY { get; set; }
        double AngleZ { get; set; }
        string Description { get; set; }
        double Distance { get; set; }
        int ID { get; set; }
        string Name { get; set; }
        IMANodes Nodes { get; }
        double Offset { get; set; }
        /// <summary>
        /// Offset and OffsetToOwner are separate settable values, so changing one does not go
        /// through the other in this signature.
        /// </summary>
        double OffsetToOwner { get; set; }
        object Position { get; }
        IMAActiveTrafficObjectType TrafficObjectType { get; }
        ShapeTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
