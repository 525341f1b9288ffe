// Stand-in for the host's road data model: whether line lengths are measured along x (Lx) or y (Ly) of the curvature.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum LineCurvatureLinkTypes
    {
        Lx,
        Ly
    }
}
