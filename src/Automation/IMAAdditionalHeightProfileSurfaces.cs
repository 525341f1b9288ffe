/*
 * COM-visible list of height-based surfaces: counted, enumerated, looked up by an untyped key,
 * added by kind and removed with a bool result.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAAdditionalHeightProfileSurfaces
    {
        int Count { get; }
        object Item(object Variable);
        IEnumerator GetEnumerator();
        object Add(HeightBasedSurfaceTypes Type);
        bool Remove(object Surface);
    }
}
