// Stand-in for the host's road data model: a node of a shape.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface INode
    {
        IPoint RelativePosition { get; }

        Position AbsolutePosition { get; }
    }
}
