/*
 * COM-visible dashed line: dash length, gap length, width and initial offset are settable,
 * ShowIncompleteLinePart is a settable flag, and color comes through an IMAColorPicker.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMADashLine
    {
        double GapLength { get; set; }
        double InitialOffset { get; set; }
        IMAColorPicker LineColor { get; }
        double LineLength { get; set; }
        bool ShowIncompleteLinePart { get; set; }
        LineTypesInternal Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
