// Stand-in for the host's road data model: the traffic light controller of a junction.
using System.Collections.ObjectModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IV2XTrafficLightController
    {
        ObservableCollection<IV2XSignalGroup> SignalGroupList { get; }

        void AddSignalGroup(IV2XSignalGroup signalGroup);

        bool RemoveSignalGroup(int id);
    }
}
