// Stand-in for the host's road data model: the line presets of a lane border.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum LineTypes
    {
        Solid,
        DoubleSolid,
        SolidDouble,
        SolidBroken,
        BrokenSolid,
        BrokenSolidDouble,
        Dashed,
        DoubleDashed,
        Plain
    }
}
