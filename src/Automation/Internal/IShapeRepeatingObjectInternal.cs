/*
 * Repeating object shape with settable angles about X, Y and Z, a distance, an offset and an
 * offset to its owner, plus a read-only traffic object type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeRepeatingObjectInternal
    {
        double AngleX { get; set; }
        double AngleY { get; set; }
        double AngleZ { get; set; }
        double Distance { get; set; }
        double Offset { get; set; }
        double OffsetToOwner { get; set; }
        IActiveTrafficObjectTypeInternal TrafficObjectType { get; }
    }
}
