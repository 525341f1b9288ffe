/*
 * Lane collection whose Add and Remove take a road side instead of an index. It offers two
 * separate integer lookups.
 */
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALanes
    {
        int Count { get; }
        IMALane Add(RoadSideTypes Side);
        IEnumerator GetEnumerator();
        /// <summary>
        /// Item and ItemByLaneIndex both take an int, so the chosen method, not the argument type,
        /// decides which numbering is used.
        /// </summary>
        IMALane Item(int Index);
        IMALane ItemByLaneIndex(int Index);
        bool Remove(RoadSideTypes Side);
    }
}
