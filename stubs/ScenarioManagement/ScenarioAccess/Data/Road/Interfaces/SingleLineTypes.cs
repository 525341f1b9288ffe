// Stand-in for the host's road data model: the kind of a single line of a lane border.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum SingleLineTypes
    {
        Solid,
        Dashed,
        Bicolor,
        Botts_Dots,
        Broken
    }
}
