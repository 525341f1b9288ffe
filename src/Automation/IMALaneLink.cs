/*
 * Contract for one lane link. It exposes its allowed maneuvers as an array, the associated road
 * network element and an index. Maneuvers change only through the add and remove methods, because
 * the array property has no setter.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALaneLink
    {
        AllowedManeuverType[] AllowedManeuver { get; }
        IRoadNetworkElementInternal AssociatedRoadNetworkElement { get; }
        int Index { get; }
        /// <summary>
        /// Add and remove both take exactly five maneuver values with no defaults, so every call
        /// passes all five; the signature does not say how repeated values are treated.
        /// </summary>
        bool AddAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2, AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5);
        bool RemoveAllAllowedManeuver();
        bool RemoveAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2, AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5);
    }
}
