/*
 * COM-visible friction surface collection; Add takes a FrictionBasedSurfaceTypes, so
 * Add(TireModel) and Add(SurfaceCondition) pass the same value.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAFrictionSurfaces
    {
        int Count { get; }
        object Item(object Variable);
        IEnumerator GetEnumerator();
        object Add(FrictionBasedSurfaceTypes Type);
        bool Remove(object Surface);
    }
}
