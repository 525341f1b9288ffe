/*
 * Noise barrier settings: distance, enable flag, start and end terminal flags, height, interval,
 * offset and wall style. All of them can be read and written, and there is an alias hook.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMANoiseBarrier
    {
        double Distance { get; set; }
        bool Enabled { get; set; }
        bool HasEndTerminal { get; set; }
        bool HasStartTerminal { get; set; }
        double Height { get; set; }
        double Interval { get; set; }
        double Offset { get; set; }
        WallStyleTypeInternal WallStyleType { get; set; }
        bool AddAlias(string PropertyName);
    }
}
