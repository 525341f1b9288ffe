/*
 * COM-visible building row settings: an Enabled switch with settable distance, interval and
 * offset, plus AddAlias.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABuildings
    {
        double Distance { get; set; }
        bool Enabled { get; set; }
        double Interval { get; set; }
        double Offset { get; set; }
        bool AddAlias(string PropertyName);
    }
}
