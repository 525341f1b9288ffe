/*
 * Forest density levels; the zero value is DenseForest, not NoForest.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum ForestDensityTypeInternal
    {
        DenseForest,
        LightForest,
        NormalForest,
        NoForest
    }
}
