// Stand-in for the host's road data model: the center lane (index 0) of a lane section, between the
// left and the right lanes, with the lines on its two borders.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class CenterLane : BasicLane, ICenterLane
    {
        public CenterLane(LaneSection owner) : base(0.0)
        {
            Owner = owner;
        }

        public ILineProperty LeftLine { get; } = new LineProperty(LineTypes.Dashed);

        public ILineProperty RightLine { get; } = new LineProperty(LineTypes.Dashed);
    }
}
