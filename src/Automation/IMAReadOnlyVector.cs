/*
 * Getter-only vector with Tangent, X and Y; nothing can be changed through this interface.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAReadOnlyVector
    {
        double Tangent { get; }
        double X { get; }
        double Y { get; }
    }
}
