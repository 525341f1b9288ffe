// Stand-in for the host's road data model: the V2X properties of a lane.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IV2XLaneProperties : IPropertyReferenceContainer
    {
        double Radius { get; set; }

        int NumberOfGridPoints { get; set; }

        V2XLaneAttributeType LaneAttribute { get; set; }

        V2XLaneSharingType LaneSharing { get; set; }

        int SignalGroupID { get; set; }

        bool AddLaneSharingType(V2XLaneSharingType laneSharingType);

        bool RemoveLaneSharingType(V2XLaneSharingType laneSharingType);
    }
}
