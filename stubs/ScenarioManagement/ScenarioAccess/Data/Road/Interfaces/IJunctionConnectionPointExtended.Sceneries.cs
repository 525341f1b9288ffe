// Stand-in for the host's road data model: the scenery at a junction border.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IJunctionConnectionPointExtended
    {
        /// <summary>
        /// Setting it puts a new scenery of that kind at the border and raises PropertyChanged for
        /// Scenery and SceneryType.
        /// </summary>
        JunctionConnectionPointSceneryTypes SceneryType { get; set; }

        IEnvironmentSection Scenery { get; }
    }
}
