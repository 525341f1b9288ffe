/*
 * Height profile interpolation methods; CubicPolynomial is the zero value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum HeightProfileInterpolationTypeInternal
    {
        CubicPolynomial,
        Spline,
        BezierSpline
    }
}
