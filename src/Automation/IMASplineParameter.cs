/*
 * COM-visible spline parameter contract: four double values, one of them get-only, plus AddAlias,
 * which takes a property name and returns a bool.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASplineParameter
    {
        double A { get; }
        double B { get; set; }
        double C { get; set; }
        double D { get; set; }
        bool AddAlias(string PropertyName);
    }
}
