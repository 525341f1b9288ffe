// Stand-in for the host's road data model: the shape of a noise barrier wall.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum WallStyle
    {
        Left,
        Normal,
        Right
    }
}
