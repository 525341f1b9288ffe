// Stand-in for the host's road data model: the geometries of a continuous shape object.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum GeometryTypes
    {
        ConcreteBarrier,
        YellowBarrier,
        RedAndWhiteBarrier,
        GuardRail,
        CustomGeometry,
        Circle,
        CurveProfile,
        SuperElevation,
        Clothoid
    }
}
