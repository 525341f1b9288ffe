/*
 * Friction-based surface map with settable length, width and tire parameter and a read-only
 * surface type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISurfaceConditionMapInternal
    {
        double Length { get; set; }
        TireParameterTypesInternal TireParameter { get; set; }
        FrictionBasedSurfaceTypes Type { get; }
        double Width { get; set; }
    }
}
