/*
 * Line marking settings: spacing, a read-only complete width, the line collection, a settable line
 * count and a preset, plus an alias hook.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALineProperty
    {
        IMALineSpacing Spacing { get; }
        double CompleteWidth { get; }
        IMALines Lines { get; }
        int NumberOfLines { get; set; }
        LinePresetsInternal Preset { get; set; }
        bool AddAlias(string PropertyName);
    }
}
