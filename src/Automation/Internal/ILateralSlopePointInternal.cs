/*
 * Describes one lateral slope point through three settable values: Gradient, LateralSlope and S.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILateralSlopePointInternal
    {
        double Gradient { get; set; }
        double LateralSlope { get; set; }
        double S { get; set; }
    }
}
