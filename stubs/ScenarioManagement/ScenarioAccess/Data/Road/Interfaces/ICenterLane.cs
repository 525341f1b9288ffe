// Stand-in for the host's road data model: the center lane of a lane section, with its two border lines.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ICenterLane : IBasicLane
    {
        ILineProperty LeftLine { get; }

        ILineProperty RightLine { get; }
    }
}
