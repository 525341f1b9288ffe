/*
 * COM-visible point with just settable X and Y.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionReferencePointBasic
    {
        double X { get; set; }
        double Y { get; set; }
    }
}
