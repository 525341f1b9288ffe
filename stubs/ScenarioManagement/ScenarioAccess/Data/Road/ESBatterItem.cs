// Stand-in for the host's road data model: the batter (slope) beside a section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESBatterItem : ESBaseItem
    {
        public double Margin { get; set; }
    }
}
