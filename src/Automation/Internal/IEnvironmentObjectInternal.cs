/*
 * Environment object with settable name, description, object ID, parent ID and stream ID, and a
 * get-only traffic object type selector.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IEnvironmentObjectInternal
    {
        string Description { get; set; }
        string Name { get; set; }
        int ObjectID { get; set; }
        int ParentID { get; set; }
        int StreamID { get; set; }
        IActiveTrafficObjectTypeInternal TrafficObjectType { get; }
    }
}
