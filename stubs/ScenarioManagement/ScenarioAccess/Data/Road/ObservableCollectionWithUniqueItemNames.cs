// Stand-in for the host's road data model: a collection whose items have distinct names.
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public class ObservableCollectionWithUniqueItemNames<T> : ObservableCollection<T> where T : class, IRoadNetworkElement
    {
        protected override void InsertItem(int index, T item)
        {
            item.Name = UniqueName(item, item.Name);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// The name itself where no other item has it, else the name with the first free number.
        /// </summary>
        private string UniqueName(T replaced, string name)
        {
            string baseName = name ?? string.Empty;
            string candidate = baseName;
            for (int number = 1; this.Any(other => !ReferenceEquals(other, replaced) && other.Name == candidate); number++)
            {
                candidate = baseName + number;
            }
            return candidate;
        }
    }
}
