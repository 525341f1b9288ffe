/*
 * Side an environment object sits on: left or right.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum EnvironmentObjectSideInternal
    {
        Left,
        Right
    }
}
