// Stand-in for the host's road data model: holds the traffic object type of an element by its path.
using System.ComponentModel;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class TrafficObjectContainer : PropertyReferenceContainer, ITrafficObjectContainer, INotifyPropertyChanged
    {
        private string trafficObjectPath;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting the path resolves TrafficObject through the traffic object service the host
        /// registered; a path the service does not know leaves TrafficObject null.
        /// </summary>
        public string TrafficObjectPath
        {
            get
            {
                return trafficObjectPath;
            }
            set
            {
                ITrafficObject previous = TrafficObject;
                trafficObjectPath = value;
                TrafficObject = TrafficObjectServiceHolder.Resolve(value);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TrafficObjectPath)));
                if (!ReferenceEquals(previous, TrafficObject))
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TrafficObject)));
                }
            }
        }

        public ITrafficObject TrafficObject { get; private set; }
    }
}
