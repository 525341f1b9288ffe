/*
 * Friction surface collection; Add requires a friction-based surface type, lookup takes a loosely
 * typed key, and Remove returns bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IFrictionSurfacesInternal
    {
        object Add(FrictionBasedSurfaceTypes Type);
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(object variable);
        bool Remove(object Surface);
    }
}
