/*
 * Two line interpretations, band or centered, chosen on the road network.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum LineInterpretationTypes
    {
        Band,
        Centered
    }
}
