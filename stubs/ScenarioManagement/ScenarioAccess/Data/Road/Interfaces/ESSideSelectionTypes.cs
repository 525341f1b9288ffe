// Stand-in for the host's road data model: the road sides a predefined scenery covers.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum ESSideSelectionTypes
    {
        Center,
        Left,
        Right
    }
}
