/*
 * A noise barrier exposes a settable height and a wall style type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface INoiseBarrierInternal
    {
        double Height { get; set; }
        WallStyleTypeInternal WallStyleType { get; set; }
    }
}
