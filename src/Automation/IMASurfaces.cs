/*
 * COM-visible root for road surfaces, grouping three get-only collections: additional height
 * profile surfaces, friction surfaces and texture surfaces.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASurfaces
    {
        IMAAdditionalHeightProfileSurfaces AdditionalHeightProfile { get; }
        IMAFrictionSurfaces Friction { get; }
        IMATextureSurfaces Texture { get; }
    }
}
