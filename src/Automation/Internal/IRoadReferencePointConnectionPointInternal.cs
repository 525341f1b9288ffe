/*
 * Position of a connection point given by X, Y, Z, AngleZ, height slope and lateral slope, none of
 * which can be set through this contract.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadReferencePointConnectionPointInternal
    {
        double AngleZ { get; }
        double HeightSlope { get; }
        double LateralSlope { get; }
        double X { get; }
        double Y { get; }
        double Z { get; }
    }
}
