// Stand-in for the host's older road data model: a collection whose items are inserted and removed by
// key and kept ordered by key; it is the road data model's item handler under the older namespace.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public abstract partial class ItemHandler<TKey, TItem> : torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ItemHandler<TKey, TItem>
    {
    }
}
