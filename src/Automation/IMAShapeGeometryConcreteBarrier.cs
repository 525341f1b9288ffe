/*
 * Concrete barrier geometry in which only InitialOffset can be set. Height, width and geometry
 * type are getter-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeGeometryConcreteBarrier
    {
        double Height { get; }
        double InitialOffset { get; set; }
        GeometryTypesInternal Type { get; }
        double Width { get; }
        bool AddAlias(string PropertyName);
    }
}
