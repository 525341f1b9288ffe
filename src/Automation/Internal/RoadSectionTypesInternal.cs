/*
 * Whether a road section is an arc, with NoArc as zero.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum RoadSectionTypesInternal
    {
        NoArc,
        Arc
    }
}
