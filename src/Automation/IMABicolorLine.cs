/*
 * COM-visible two-color line: each part has its own IMAColorPicker and settable length, the line
 * shares one width and initial offset, and Type is a read-only LineTypesInternal.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABicolorLine
    {
        IMAColorPicker FirstLineColor { get; }
        double FirstLineLength { get; set; }
        double InitialOffset { get; set; }
        IMAColorPicker SecondLineColor { get; }
        double SecondLineLength { get; set; }
        LineTypesInternal Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
