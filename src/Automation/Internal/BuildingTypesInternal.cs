/*
 * Building types reported by the city scenery interfaces' Type property.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum BuildingTypesInternal
    {
        Metro,
        Urban,
        Rural,
        eUNINHABITED,
        eVILLAGE,
        eCITY
    }
}
