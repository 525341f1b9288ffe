/*
 * User signal collection that can be counted, enumerated and indexed, with no members to add or
 * remove.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IUserSignalsInternal
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        IUserSignalInternal Item(int index);
    }
}
