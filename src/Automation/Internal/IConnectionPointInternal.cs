/*
 * Connection point of a road network element, with its owner and counterpart, a consistency flag,
 * disconnect and adapt calls, and two connect calls taking a loosely typed target and returning
 * bool.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IConnectionPointInternal
    {
        void AdaptProperties();
        IConnectionPointInternal CounterPart { get; }
        void Disconnect();
        bool IsConsistent { get; }
        bool ModifyAndConnect(object variable);
        bool MoveAndConnect(object variable);
        IRoadNetworkElementInternal Owner { get; }
    }
}
