/*
 * Geometry holder with an untyped Activate call and a read-only untyped active element.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeGeometryInternal
    {
        object Activate(object Type);
        object ActiveElement { get; }
    }
}
