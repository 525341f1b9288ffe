/*
 * Texture map with settable length, width, orientation and texture, and a read-only type whose
 * enum holds just RegionMap.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ITextureMapInternal
    {
        TextureBasedSurfaceTypesInternal Type { get; }
        double Length { get; set; }
        TextureMapOrientationTypesInternal Orientation { get; set; }
        TextureTypeInternal Texture { get; set; }
        double Width { get; set; }
    }
}
