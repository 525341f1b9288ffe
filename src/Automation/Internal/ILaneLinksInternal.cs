/*
 * Collection of lane links, enumerable and indexed by int.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILaneLinksInternal
    {
        /// <summary>
        /// Links to a lane index at a road connection point; Bidirectional defaults to false and
        /// maneuvers default to None.
        /// </summary>
        ILaneLinkInternal Add(int LaneIndex, IRoadConnectionPointInternal ConnectionPoint, bool Bidirectional = false, AllowedManeuverType AllowedManeuverType1 = default, AllowedManeuverType AllowedManeuverType2 = default, AllowedManeuverType AllowedManeuverType3 = default, AllowedManeuverType AllowedManeuverType4 = default, AllowedManeuverType AllowedManeuverType5 = default);
        int Count { get; }
        IEnumerator GetEnumerator();
        ILaneLinkInternal Item(int index);
        /// <summary>
        /// Bidirectional defaults to true here and in RemoveAll, the opposite of Add.
        /// </summary>
        bool Remove(object Value, bool Bidirectional = true);
        void RemoveAll(bool Bidirectional = true);
    }
}
