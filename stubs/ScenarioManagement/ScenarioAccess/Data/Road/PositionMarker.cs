// Stand-in for the host's road data model: a named marker at a position of a road or junction.
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class PositionMarker : Element, IPositionMarker
    {
        private string name;
        private int id;
        private string description = string.Empty;

        protected PositionMarker(RoadNetworkElement owner, int id)
        {
            Owner = owner;
            this.id = id;
            name = "PositionMarker" + id;
        }

        public RoadNetworkElement Owner { get; }

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        /// <summary>
        /// A negative ID, or one another marker of the same owner has, is not taken.
        /// </summary>
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                if (value < 0 || (Owner != null && Owner.ReadOnlyPositionMarkers.Any(marker => marker != this && marker.ID == value)))
                {
                    return;
                }
                Set(ref id, value);
            }
        }

        public string Description
        {
            get { return description; }
            set { Set(ref description, value); }
        }
    }
}
