/*
 * Lanes of a lane section: Add and Remove work by road side, while lookups go by int through Item
 * or by lane index through ItemByLaneIndex.
 */
using System.Collections;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILanesInternal
    {
        ILaneInternal Add(RoadSideTypes Side);
        int Count { get; }
        IEnumerator GetEnumerator();
        ILaneInternal Item(int index);
        ILaneInternal ItemByLaneIndex(int Index);
        bool Remove(RoadSideTypes Side);
    }
}
