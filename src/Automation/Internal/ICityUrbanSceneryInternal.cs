/*
 * Urban city scenery, identical in shape to the metro one: buildings, curbstone, sidewalk and
 * building type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICityUrbanSceneryInternal
    {
        IBuildingsInternal Buildings { get; }
        ICurbstoneInternal Curbstone { get; }
        ISidewalkInternal Sidewalk { get; }
        BuildingTypesInternal Type { get; }
    }
}
