/*
 * Geometry holder with an object-typed ActiveElement and an Activate call that takes and returns
 * object.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShapeGeometry
    {
        object ActiveElement { get; }
        object Activate(object Type);
    }
}
