// Stand-in for the host's road data model: the bridge item of a section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESBridgeItem : ESBatterItem
    {
        public double Height { get; set; }
    }
}
