/*
 * The two values, Lx and Ly, of the road network's line length calculation setting.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum LineLengthCalculationType
    {
        Lx,
        Ly
    }
}
