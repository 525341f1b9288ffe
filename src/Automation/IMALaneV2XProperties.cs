/*
 * V2X settings for one lane: radius, grid point count, lane attribute and signal group can be set.
 * Lane sharing types can only be read as an array and are changed through the add, remove and
 * clear methods.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALaneV2XProperties
    {
        bool AddAlias(string PropertyName);
        double Radius { get; set; }
        int NumberOfGridPoints { get; set; }
        V2XLaneAttributeType LaneAttribute { get; set; }
        /// <summary>
        /// This is a getter-only array, so lane sharing types are changed through
        /// AddLaneSharingType, RemoveLaneSharingType and RemoveAllLaneSharingTypes.
        /// </summary>
        V2XLaneSharingType[] LaneSharing { get; }
        int SignalGroupID { get; set; }
        /// <summary>
        /// Only the first sharing type is required. The other four default to 0, which C# converts
        /// to any enum, so slots left out receive the enum's zero value.
        /// </summary>
        bool AddLaneSharingType(V2XLaneSharingType LaneSharingType1, V2XLaneSharingType LaneSharingType2 = 0, V2XLaneSharingType LaneSharingType3 = 0, V2XLaneSharingType LaneSharingType4 = 0, V2XLaneSharingType LaneSharingType5 = 0);
        bool RemoveLaneSharingType(V2XLaneSharingType LaneSharingType1, V2XLaneSharingType LaneSharingType2 = 0, V2XLaneSharingType LaneSharingType3 = 0, V2XLaneSharingType LaneSharingType4 = 0, V2XLaneSharingType LaneSharingType5 = 0);
        bool RemoveAllLaneSharingTypes();
    }
}
