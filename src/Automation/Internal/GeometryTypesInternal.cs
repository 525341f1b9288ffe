/*
 * Geometry kinds in one enum: barrier and guard rail kinds, custom geometry, circle, curve
 * profile, super elevation and spiral, with Unknown last.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum GeometryTypesInternal
    {
        ConcreteBarrier,
        YellowBarrier,
        RedAndWhiteBarrier,
        GuardRail,
        CustomGeometry,
        Circle,
        CurveProfile,
        SuperElevation,
        Spiral,
        Unknown
    }
}
