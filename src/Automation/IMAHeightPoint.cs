/*
 * COM-visible height profile point: S, Height, Gradient, Slope and TransitionLength are settable,
 * while ActualTransitionLength can only be read.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAHeightPoint
    {
        double ActualTransitionLength { get; }
        double Gradient { get; set; }
        double Height { get; set; }
        double S { get; set; }
        double Slope { get; set; }
        double TransitionLength { get; set; }
        bool AddAlias(string PropertyName);
    }
}
