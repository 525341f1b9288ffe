/*
 * A position marker carries a settable integer ID, a name and a description.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IPositionMarkerInternal
    {
        string Description { get; set; }
        int ID { get; set; }
        string Name { get; set; }
    }
}
