/*
 * COM-visible guard rail: an Enabled switch, settable height, distance, interval and offset, and
 * separate flags for the start and end terminals.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAGuardRail
    {
        double Distance { get; set; }
        bool Enabled { get; set; }
        bool HasEndTerminal { get; set; }
        bool HasStartTerminal { get; set; }
        double Height { get; set; }
        double Interval { get; set; }
        double Offset { get; set; }
        bool AddAlias(string PropertyName);
    }
}
