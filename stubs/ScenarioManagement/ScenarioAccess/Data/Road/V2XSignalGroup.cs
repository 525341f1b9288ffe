// Stand-in for the host's road data model: a signal group of a junction's traffic light controller.
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class V2XSignalGroup : Element, IV2XSignalGroup
    {
        private string name;
        private string description;

        public V2XSignalGroup(V2XTrafficLightController controller, int id)
        {
            Controller = controller;
            ID = id;
            name = "SignalGroup" + id;
            description = string.Empty;
        }

        public V2XTrafficLightController Controller { get; }

        public int ID { get; }

        /// <summary>
        /// An empty name, or one another group of the same controller has, is not taken.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                if (Controller != null && Controller.SignalGroupList.Any(group => !ReferenceEquals(group, this) && group.Name == value))
                {
                    return;
                }
                Set(ref name, value);
            }
        }

        public string Description
        {
            get { return description; }
            set { Set(ref description, value); }
        }

        public ObservableCollection<IV2XSignal> SignalList { get; } = new ObservableCollection<IV2XSignal>();

        /// <summary>
        /// Appends a signal; false for a duration that is not positive.
        /// </summary>
        public bool AddSignal(double duration, TrafficLightPhaseType phase)
        {
            return InsertSignal(SignalList.Count, duration, phase);
        }

        /// <summary>
        /// Inserts a signal at the index (0 to Count); false for another index or a duration that
        /// is not positive.
        /// </summary>
        public bool InsertSignal(int index, double duration, TrafficLightPhaseType phase)
        {
            if (index < 0 || index > SignalList.Count || duration <= 0.0)
            {
                return false;
            }
            SignalList.Insert(index, new V2XSignal(duration, phase));
            return true;
        }

        /// <summary>
        /// Removes the signal at the index; false for an index outside the list.
        /// </summary>
        public bool RemoveSignal(int index)
        {
            if (index < 0 || index >= SignalList.Count)
            {
                return false;
            }
            SignalList.RemoveAt(index);
            return true;
        }
    }
}
