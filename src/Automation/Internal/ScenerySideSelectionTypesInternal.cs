/*
 * Sides a predefined scenery can select: center, left or right.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum ScenerySideSelectionTypesInternal
    {
        Center,
        Left,
        Right
    }
}
