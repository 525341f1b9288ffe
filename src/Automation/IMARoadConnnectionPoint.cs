/*
 * One connection point of a road network element. It exposes its counterpart, owner, position,
 * type and a consistency flag, and can adapt properties, disconnect, or connect to a target passed
 * as an object.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadConnnectionPoint
    {
        IConnectionPointInternal CounterPart { get; }
        bool IsConsistent { get; }
        IRoadNetworkElementInternal Owner { get; }
        IMARoadReferencePointConnectionPoint Position { get; }
        RoadConnectionPointTypeInternal Type { get; }
        void AdaptProperties();
        void Disconnect();
        /// <summary>
        /// Both connect calls take an untyped object and return a bool, so the kinds of target they
        /// accept are not fixed by the signature.
        /// </summary>
        bool ModifyAndConnect(object Variable);
        bool MoveAndConnect(object Variable);
    }
}
