// Stand-in for the host's road data model: a point where a road or junction connects to another one.
using System.ComponentModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IConnectionPoint : INotifyPropertyChanged
    {
        RoadNetworkElement Owner { get; }

        IConnectionPoint CounterPart { get; }

        /// <summary>
        /// The automation wrapper of this point, kept by the data object so both sides of a
        /// connection can find each other's wrapper.
        /// </summary>
        object WrapperAutomation { get; set; }

        Position AbsolutePositionExtended { get; }

        /// <summary>
        /// At a junction +1 where traffic leaves through the point, -1 where it enters; at a road +1
        /// where a lane offset on the road changes its sign as the counterpart's owner counts it, -1
        /// where it keeps it.
        /// </summary>
        int Orientation { get; }

        bool IsValid { get; }

        void Disconnect();

        bool ModifyAndConnect(IConnectionPoint counterPart);

        bool MoveAndConnect(IConnectionPoint counterPart);

        void AdaptFromCounterpart();
    }
}
