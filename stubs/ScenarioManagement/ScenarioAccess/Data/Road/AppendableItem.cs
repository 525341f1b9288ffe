// Stand-in for the host's road data model: an item with a length that is appended along a road.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class AppendableItem : Element
    {
        public abstract double Length { get; set; }
    }
}
