// Stand-in for the host's road data model: the texture of the space between two lines.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum LineDistanceTextureTypes
    {
        Full,
        Fragment
    }
}
