/*
 * Shape collection: shapes are added by an untyped type or imported from a path, indexed by
 * integer and removed by an untyped value.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapesInternal
    {
        IShapeInternal Add(object type);
        int Count { get; }
        IEnumerator GetEnumerator();
        IShapeInternal Import(string path);
        IShapeInternal Item(int index);
        bool Remove(object value);
    }
}
