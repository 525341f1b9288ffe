/*
 * Solid line with settable initial offset and width, a color picker that cannot be replaced, and a
 * read-only line type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASolidLine
    {
        double InitialOffset { get; set; }
        IMAColorPicker LineColor { get; }
        LineTypesInternal Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
