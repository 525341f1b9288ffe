/*
 * COM-visible read-only list of user signals, enumerable and indexed by int, returning typed
 * IMAUserSignal items.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAUserSignals
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IMAUserSignal Item(int Index);
    }
}
