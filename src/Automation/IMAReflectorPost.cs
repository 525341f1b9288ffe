/*
 * Reflector post settings: distance, interval, offset and an enable flag, all settable, plus an
 * alias hook.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAReflectorPost
    {
        double Distance { get; set; }
        double Interval { get; set; }
        double Offset { get; set; }
        bool Enabled { get; set; }
        bool AddAlias(string PropertyName);
    }
}
