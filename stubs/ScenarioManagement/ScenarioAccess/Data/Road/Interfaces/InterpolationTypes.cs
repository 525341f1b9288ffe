// Stand-in for the host's road data model: how height profiles are interpolated.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum InterpolationTypes
    {
        CubicPolynomial,
        Spline,
        BezierSpline
    }
}
