/*
 * Collection contract for lane links, looked up by integer index. Creating a link needs a lane
 * index, a target connection point, a direction flag and five maneuver values.
 */
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALaneLinks
    {
        int Count { get; }
        /// <summary>
        /// The Bidirectional flag also appears on Remove and RemoveAll, so link creation and
        /// deletion can both be asked to act in both directions.
        /// </summary>
        IMALaneLink Add(int LaneIndex, IMARoadConnnectionPoint ConnectionPoint, bool Bidirectional, AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2, AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5);
        IEnumerator GetEnumerator();
        IMALaneLink Item(int Index);
        bool Remove(object Value, bool Bidirectional);
        void RemoveAll(bool Bidirectional);
    }
}
