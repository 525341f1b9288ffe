/*
 * Splits an element's surfaces into read-only texture, friction and additional height profile
 * collections.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISurfacesInternal
    {
        IAdditionalHeightProfileSurfacesInternal AdditionalHeightProfile { get; }
        IFrictionSurfacesInternal Friction { get; }
        ITextureSurfacesInternal Texture { get; }
    }
}
