// Stand-in for the host's road data model: a named marker at a position of a road or junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IPositionMarker : IPropertyReferenceContainer
    {
        int ID { get; set; }
    }
}
