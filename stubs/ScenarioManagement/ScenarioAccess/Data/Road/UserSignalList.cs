// Stand-in for the host's road data model: the user signals of a network, numbered by their position.
using System.Collections.ObjectModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class UserSignalList : ObservableCollection<UserSignal>
    {
        /// <summary>
        /// How many signals a network has.
        /// </summary>
        public const int DefaultCount = 10;

        public UserSignalList() : this(DefaultCount)
        {
        }

        /// <summary>
        /// A list of count signals with empty alias, comment and value.
        /// </summary>
        public UserSignalList(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Add(new UserSignal());
            }
        }

        protected override void InsertItem(int index, UserSignal item)
        {
            base.InsertItem(index, item);
            Renumber(index);
        }

        private void Renumber(int from)
        {
            for (int i = from; i < Count; i++)
            {
                this[i].Index = i;
            }
        }
    }
}
