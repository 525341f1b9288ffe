/*
 * COM-visible metro city scenery: buildings, curbstone and sidewalk sub-objects and a read-only
 * BuildingTypesInternal Type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACityMetroScenery
    {
        IMABuildings Buildings { get; }
        IMACurbstone Curbstone { get; }
        IMASidewalk Sidewalk { get; }
        BuildingTypesInternal Type { get; }
    }
}
