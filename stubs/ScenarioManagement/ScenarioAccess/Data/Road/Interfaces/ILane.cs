// Stand-in for the host's road data model: a left or right lane of a lane section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ILane : IBasicLane
    {
        ILineProperty OuterLine { get; }
    }
}
