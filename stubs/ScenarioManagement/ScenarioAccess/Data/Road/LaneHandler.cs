// Stand-in for the host's road data model: the left and right lanes of a lane section, keyed by lane
// index and listed from the center outward, first the left lanes (1, 2, ...), then the right ones
// (-1, -2, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LaneHandler : ILanesHandler<int, Lane>, IItemHandler<int, Lane>
    {
        private readonly ObservableCollection<Lane> lanes = new ObservableCollection<Lane>();

        public LaneHandler(LaneSection owner)
        {
            Owner = owner;
            lanes.CollectionChanged += (sender, e) => CollectionChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public LaneSection Owner { get; }

        public int NrOfLeftLanes
        {
            get { return CountLanes(true); }
        }

        public int NrOfRightLanes
        {
            get { return CountLanes(false); }
        }

        public Lane GetLane(int laneIndex)
        {
            foreach (Lane lane in lanes)
            {
                if (lane.LaneIndex == laneIndex)
                {
                    return lane;
                }
            }

            return null;
        }

        /// <summary>
        /// Inserts the lane at the lane index (1 up to NrOfLeftLanes + 1 on the left, -1 down to
        /// -NrOfRightLanes - 1 on the right); the lanes from there outward move one index outward.
        /// </summary>
        public void Insert(int key, Lane item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            int left = NrOfLeftLanes;
            int right = NrOfRightLanes;
            if (key == 0 || key > left + 1 || key < -right - 1)
            {
                throw new ArgumentOutOfRangeException(nameof(key));
            }

            foreach (Lane lane in lanes)
            {
                if (key > 0 && lane.LaneIndex >= key)
                {
                    lane.LaneIndex++;
                }
                else if (key < 0 && lane.LaneIndex <= key)
                {
                    lane.LaneIndex--;
                }
            }

            item.Owner = Owner;
            item.LaneIndex = key;
            lanes.Insert(key > 0 ? key - 1 : left - key - 1, item);
        }

        /// <summary>
        /// Removes the lane with the lane index and returns it, or null where there is none; the lanes
        /// outside it move one index inward.
        /// </summary>
        public Lane Remove(int key)
        {
            Lane removed = GetLane(key);
            if (removed == null || key == 0)
            {
                return null;
            }

            removed.RemoveAllLaneLinks(true);
            lanes.Remove(removed);
            foreach (Lane lane in lanes)
            {
                if (key > 0 && lane.LaneIndex > key)
                {
                    lane.LaneIndex--;
                }
                else if (key < 0 && lane.LaneIndex < key)
                {
                    lane.LaneIndex++;
                }
            }

            removed.Owner = null;
            return removed;
        }

        public IEnumerator<Lane> GetEnumerator()
        {
            return lanes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int CountLanes(bool left)
        {
            int count = 0;
            foreach (Lane lane in lanes)
            {
                if (left ? lane.LaneIndex > 0 : lane.LaneIndex < 0)
                {
                    count++;
                }
            }

            return count;
        }
    }
}
