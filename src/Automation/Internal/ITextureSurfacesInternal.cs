/*
 * Texture surface collection whose Add and Item return untyped objects and whose Remove returns a
 * bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ITextureSurfacesInternal
    {
        object Add();
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(object variable);
        bool Remove(object Surface);
    }
}
