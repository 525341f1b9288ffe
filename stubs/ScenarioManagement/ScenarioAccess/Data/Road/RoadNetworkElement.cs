// Stand-in for the host's road data model: the common base of roads and junctions.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class RoadNetworkElement : Element, IRoadNetworkElement
    {
        private string name;
        private string author;
        private string description;
        private bool isConnectionInProgress;

        protected readonly ObservableCollection<IConnectionPoint> connectionPointList = new ObservableCollection<IConnectionPoint>();

        protected RoadNetworkElement()
        {
            CreationDate = DateTime.Now;
            ConnectionPointsExtended = new ReadOnlyObservableCollection<IConnectionPoint>(connectionPointList);
        }

        /// <summary>
        /// The network the element belongs to; set by the network's collections.
        /// </summary>
        public RoadNetwork Network { get; internal set; }

        /// <summary>
        /// A name another road or junction of the same network has is not taken; the element keeps
        /// its old name.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (Network != null && Network.Elements.Any(element => element != this && element.Name == value))
                {
                    return;
                }
                Set(ref name, value);
            }
        }

        public string Author
        {
            get { return author; }
            set { Set(ref author, value); }
        }

        public string Description
        {
            get { return description; }
            set { Set(ref description, value); }
        }

        public DateTime CreationDate { get; protected set; }

        public abstract RoadNetworkTypes RoadNetworkTypes { get; }

        /// <summary>
        /// Set while a connection point of this element is being connected.
        /// </summary>
        public bool IsConnectionInProgress
        {
            get { return isConnectionInProgress; }
            set { Set(ref isConnectionInProgress, value); }
        }

        public ReadOnlyObservableCollection<IConnectionPoint> ConnectionPointsExtended { get; }

        public abstract void ResetLaneLinksToDefault();
    }
}
