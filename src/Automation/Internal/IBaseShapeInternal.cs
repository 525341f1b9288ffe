/*
 * Common shape members: settable ID, name and description, with nodes, position object and shape
 * type get-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBaseShapeInternal
    {
        string Description { get; set; }
        int ID { get; set; }
        string Name { get; set; }
        INodesInternal Nodes { get; }
        object Position { get; }
        ShapeTypesInternal Type { get; }
    }
}
