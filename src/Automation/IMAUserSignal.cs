/*
 * COM-visible user signal with a settable alias, comment and double value; its Index is get-only.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAUserSignal
    {
        string Alias { get; set; }
        string Comment { get; set; }
        int Index { get; }
        double Value { get; set; }
    }
}
