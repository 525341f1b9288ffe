// Stand-in for the host's road data model: a batter (cutting) section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IESBatter : IEnvironmentSection
    {
        double Margin { get; set; }
    }
}
