/*
 * Collection of additional height profile surfaces; unlike the texture collection, Add requires a
 * height-based surface type, and Remove returns bool.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IAdditionalHeightProfileSurfacesInternal
    {
        object Add(HeightBasedSurfaceTypes Type);
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(object variable);
        bool Remove(object Surface);
    }
}
