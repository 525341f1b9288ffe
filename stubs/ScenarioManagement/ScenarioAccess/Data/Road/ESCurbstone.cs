// Stand-in for the host's road data model: the curbstone of a section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESCurbstone : ESMandatoryItem
    {
        public double Height { get; set; }
    }
}
