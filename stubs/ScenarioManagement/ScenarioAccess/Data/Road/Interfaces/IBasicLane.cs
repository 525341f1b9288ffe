// Stand-in for the host's road data model: what lanes and center lanes have in common.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IBasicLane : IPropertyReferenceContainer, INotifyPropertyChanged
    {
        int LaneIndex { get; }

        double Width { get; set; }

        bool IsDrivable { get; set; }

        bool IsPreferredDirect { get; }

        bool IsPreferredOncoming { get; }

        LaneSection Owner { get; }

        IV2XLaneProperties V2XLaneProperties { get; }

        ReadOnlyObservableCollection<ILaneLink> ReadOnlyPredecessorLaneLinks { get; }

        ReadOnlyObservableCollection<ILaneLink> ReadOnlySuccessorLaneLinks { get; }

        bool AddPredecessorLaneLink(int laneIndex, bool bidirectional, RoadConnectionPoint connectionPoint, AllowedManeuverType allowedManeuver);

        bool AddSuccessorLaneLink(int laneIndex, bool bidirectional, RoadConnectionPoint connectionPoint, AllowedManeuverType allowedManeuver);

        bool RemovePredecessorLaneLink(ILaneLink laneLink, bool bidirectional);

        bool RemoveSuccessorLaneLink(ILaneLink laneLink, bool bidirectional);

        void RemoveAllPredecessorLaneLinks(bool bidirectional);

        void RemoveAllSuccessorLaneLinks(bool bidirectional);

        void RemoveAllLaneLinks(bool bidirectional);
    }
}
