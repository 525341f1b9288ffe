/*
 * Lane link tied to a road network element, carrying its allowed maneuvers as an array and a
 * get-only Index.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILaneLinkInternal
    {
        /// <summary>
        /// Takes one to five maneuvers in a single call; omitted ones default to None.
        /// </summary>
        bool AddAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType3 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType4 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType5 = AllowedManeuverType.None);
        AllowedManeuverType[] AllowedManeuver { get; }
        IRoadNetworkElementInternal AssociatedRoadNetworkElement { get; }
        int Index { get; }
        bool RemoveAllAllowedManeuver();
        /// <summary>
        /// Same five-slot shape as AddAllowedManeuver, with unused slots None;
        /// RemoveAllAllowedManeuver clears them all.
        /// </summary>
        bool RemoveAllowedManeuver(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType3 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType4 = AllowedManeuverType.None, AllowedManeuverType AllowedManeuverType5 = AllowedManeuverType.None);
    }
}
