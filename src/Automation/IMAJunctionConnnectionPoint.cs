/*
 * COM-visible junction connection point: Owner and CounterPart come as internal interfaces and
 * Position as a connection-point reference. Disconnect returns nothing, while ModifyAndConnect and
 * MoveAndConnect take an untyped target and return bool.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionConnnectionPoint
    {
        IConnectionPointInternal CounterPart { get; }
        bool IsConsistent { get; }
        IRoadNetworkElementInternal Owner { get; }
        IMAJunctionReferencePointConnectionPoint Position { get; }
        void AdaptProperties();
        void Disconnect();
        bool ModifyAndConnect(Object Variable);
        bool MoveAndConnect(Object Variable);
    }
}
