/*
 * Two traffic type values: RHT, which is zero and so the default, and LHT, which is one.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum TrafficTypeInternal
    {
        RHT,
        LHT
    }
}
