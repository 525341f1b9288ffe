/*
 * Predefined scenery with a settable embankment width and a side selection of center, left or
 * right.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IPredefinedSceneryInternal
    {
        double EmbankmentWidth { get; set; }
        ScenerySideSelectionTypesInternal SideSelection { get; set; }
    }
}
