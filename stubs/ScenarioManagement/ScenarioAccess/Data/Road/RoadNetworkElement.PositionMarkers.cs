// Stand-in for the host's road data model: the position markers of a road or junction.
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class RoadNetworkElement
    {
        private ObservableCollection<IPositionMarker> positionMarkers;
        private ReadOnlyObservableCollectionWithPublicEvents<IPositionMarker> readOnlyPositionMarkers;

        public ReadOnlyObservableCollectionWithPublicEvents<IPositionMarker> ReadOnlyPositionMarkers
        {
            get
            {
                if (readOnlyPositionMarkers == null)
                {
                    positionMarkers = new ObservableCollection<IPositionMarker>();
                    readOnlyPositionMarkers = new ReadOnlyObservableCollectionWithPublicEvents<IPositionMarker>(positionMarkers);
                }
                return readOnlyPositionMarkers;
            }
        }

        /// <summary>
        /// Appends a marker with the next free ID: a junction marker at the reference point in a
        /// junction, a road marker at the road's start otherwise.
        /// </summary>
        public IPositionMarker CreatePositionMarker()
        {
            int id = ReadOnlyPositionMarkers.Count == 0 ? 1 : ReadOnlyPositionMarkers.Max(marker => marker.ID) + 1;
            PositionMarker marker = this is Junction junction ? new JunctionPositionMarker(junction, id) : new RoadPositionMarker(this, id);
            positionMarkers.Add(marker);
            return marker;
        }

        /// <summary>
        /// Removes the marker at the index; false for an index outside the list.
        /// </summary>
        public bool DeletePositionMarkerAt(int index)
        {
            if (index < 0 || index >= ReadOnlyPositionMarkers.Count)
            {
                return false;
            }
            positionMarkers.RemoveAt(index);
            return true;
        }
    }
}
