/*
 * Start values of a road: X, Y and tangent angle can be set, while Z and lateral slope angle are
 * read-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IStartParameterInternal
    {
        double LateralSlopeAngle { get; }
        double TangentAngle { get; set; }
        double X { get; set; }
        double Y { get; set; }
        double Z { get; }
    }
}
