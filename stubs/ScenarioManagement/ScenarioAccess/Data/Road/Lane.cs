// Stand-in for the host's road data model: a left or right lane of a lane section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Lane : BasicLane, ILane
    {
        public Lane() : base(3.5)
        {
        }

        /// <summary>
        /// The lines on the lane's outer border.
        /// </summary>
        public ILineProperty OuterLine { get; } = new LineProperty(LineTypes.Solid);
    }
}
