/*
 * Whether a spline definition is dynamic during calculation or static after it.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum SplineDefinitionTypesInternal
    {
        DynamicDurringCalculation,
        StaticAfterCalculation
    }
}
