// Stand-in for the host's road data model: which side of a road a route drives on, seen along the road's direction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum DrivingDirectionTypes
    {
        RightHandTraffic,
        LeftHandTraffic,
        RightAndLeftHandTraffic
    }
}
