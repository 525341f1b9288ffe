// Stand-in for the host's road data model: LineSpacingTextureTypes.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum LineSpacingTextureTypes
    {
        Full,
        Fragment
    }
}
