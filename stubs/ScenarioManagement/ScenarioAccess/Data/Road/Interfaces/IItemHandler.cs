// Stand-in for the host's road data model: a collection whose items are inserted and removed by key.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IItemHandler<TKey, TItem>
    {
        void Insert(TKey key, TItem item);

        TItem Remove(TKey key);
    }
}
