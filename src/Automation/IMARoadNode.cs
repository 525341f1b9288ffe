/*
 * Road node with settable S and D values, a road section type and an alias hook.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadNode
    {
        double S { get; set; }
        double D { get; set; }
        RoadSectionTypesInternal SectionType { get; set; }
        bool AddAlias(string PropertyName);
    }
}
