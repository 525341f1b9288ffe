/*
 * Three kinds a road connection point reports: reference, position or end.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum RoadConnectionPointTypeInternal
    {
        Reference,
        Position,
        End
    }
}
