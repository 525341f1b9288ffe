/*
 * Height texture kinds used by custom height maps; Dips is zero.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum HeightTextureTypeInternal
    {
        Dips,
        Drains,
        Puddles,
        Grass,
        eNONE
    }
}
