// Stand-in for the host's road data model: the traffic light controller of a junction.
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class V2XTrafficLightController : IV2XTrafficLightController
    {
        public ObservableCollection<IV2XSignalGroup> SignalGroupList { get; } = new ObservableCollection<IV2XSignalGroup>();

        /// <summary>
        /// Appends the given group, or a new one with the next free ID when none is given.
        /// </summary>
        public void AddSignalGroup(IV2XSignalGroup signalGroup)
        {
            if (signalGroup == null)
            {
                int id = SignalGroupList.Count == 0 ? 1 : SignalGroupList.Max(group => group.ID) + 1;
                signalGroup = new V2XSignalGroup(this, id);
            }
            SignalGroupList.Add(signalGroup);
        }

        /// <summary>
        /// Removes the group with that ID; false when there is none.
        /// </summary>
        public bool RemoveSignalGroup(int id)
        {
            IV2XSignalGroup signalGroup = SignalGroupList.FirstOrDefault(group => group.ID == id);
            if (signalGroup == null)
            {
                return false;
            }
            return SignalGroupList.Remove(signalGroup);
        }
    }
}
