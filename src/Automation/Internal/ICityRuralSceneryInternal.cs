/*
 * Rural city scenery: trees plus a get-only building type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICityRuralSceneryInternal
    {
        IForestInternal Trees { get; }
        BuildingTypesInternal Type { get; }
    }
}
