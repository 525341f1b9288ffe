/*
 * COM-visible pair of get-only spline parameter objects, so callers edit them in place but cannot
 * replace either.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASplineParameters
    {
        IMASplineParameter X { get; }
        IMASplineParameter Y { get; }
    }
}
