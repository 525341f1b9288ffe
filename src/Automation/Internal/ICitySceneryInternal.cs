/*
 * City scenery with a building type selector and street lights.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICitySceneryInternal
    {
        IBuildingTypeInternal BuildingType { get; }
        IStreetLightsInternal StreetLights { get; }
    }
}
