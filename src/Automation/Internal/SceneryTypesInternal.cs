/*
 * Scenery types, from alley, highway and country road through bridge, city and junction scenery to
 * a default as the last value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum SceneryTypesInternal
    {
        Alley,
        Highway,
        CountryRoad,
        Bridge,
        Batter,
        City,
        Settlement,
        ASAM,
        JunctionScenery,
        Predefined,
        Spline,
        LRF,
        Default
    }
}
