// Stand-in for the host's road data model: the road network as the V2X properties see it.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IRoadNetwork : IPropertyReferenceContainer
    {
        string CountryCode { get; set; }

        int RegionID { get; set; }
    }
}
