// Stand-in for the host's road data model: the reflector posts of a section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESReflectorPost : ESInterval
    {
    }
}
