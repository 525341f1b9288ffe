/*
 * Groups a line's settings: a preset, a settable number of lines, the line collection, the
 * spacing, and a read-only complete width.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILinePropertyInternal
    {
        double CompleteWidth { get; }
        ILinesInternal Lines { get; }
        int NumberOfLines { get; set; }
        LinePresetsInternal Preset { get; set; }
        ILineSpacingInternal Spacing { get; }
    }
}
