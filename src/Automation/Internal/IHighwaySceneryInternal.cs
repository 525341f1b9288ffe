/*
 * Highway scenery with guard rail and noise barrier parts.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IHighwaySceneryInternal
    {
        IGuardRailInternal GuardRail { get; }
        INoiseBarrierInternal NoiseBarrier { get; }
    }
}
