// Stand-in for the host's road data model: a connection point of a junction, which is also a border of it.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IJunctionConnectionPointExtended : IConnectionPoint
    {
        /// <summary>
        /// The position relative to the junction's reference point (x along its heading).
        /// </summary>
        Position RelativePosition { get; }

        BorderTypes BorderType { get; set; }

        /// <summary>
        /// The line drawn along the border.
        /// </summary>
        ILineProperty Line { get; }
    }
}
