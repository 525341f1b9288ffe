// Stand-in for the host's road data model: a signal group of a junction's traffic light controller.
using System.Collections.ObjectModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IV2XSignalGroup : IPropertyReferenceContainer
    {
        int ID { get; }

        string Name { get; set; }

        string Description { get; set; }

        ObservableCollection<IV2XSignal> SignalList { get; }

        bool AddSignal(double duration, TrafficLightPhaseType phase);

        bool InsertSignal(int index, double duration, TrafficLightPhaseType phase);

        bool RemoveSignal(int index);
    }
}
