// Stand-in for the host's road data model: the lane sections of a road or junction path, in their order
// along it. The last entry marks the end: it has no Next and carries the lane layout at the end.
using System;
using System.Collections.ObjectModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LaneSectionHandler : ObservableCollection<LaneSection>
    {
        public LaneSectionHandler(RoadNetworkElement owner)
        {
            Owner = owner;
            Add(new LaneSection { Name = "Lane Section 1" });
            Add(new LaneSection(0.0) { Name = "End" });
        }

        public RoadNetworkElement Owner { get; }

        /// <summary>
        /// Removes the section at the index and returns it; null where the index names no section,
        /// the end, or the only section left.
        /// </summary>
        public LaneSection Remove(int index)
        {
            if (index < 0 || index >= Count - 1 || Count <= 2)
            {
                return null;
            }

            LaneSection section = this[index];
            RemoveAt(index);
            return section;
        }

        /// <summary>
        /// A section is never placed behind the end.
        /// </summary>
        protected override void InsertItem(int index, LaneSection item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (Count > 1 && index > Count - 1)
            {
                index = Count - 1;
            }

            item.Handler = this;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (index >= Count - 1 || Count <= 2)
            {
                throw new InvalidOperationException("The end and the only section of a road cannot be removed.");
            }

            LaneSection section = this[index];
            section.RemoveAllLaneLinks();
            base.RemoveItem(index);
            section.Handler = null;
        }
    }
}
