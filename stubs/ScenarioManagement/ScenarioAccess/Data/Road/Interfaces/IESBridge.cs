// Stand-in for the host's road data model: a bridge section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IESBridge : IEnvironmentSection
    {
        double Margin { get; set; }

        double Height { get; set; }
    }
}
