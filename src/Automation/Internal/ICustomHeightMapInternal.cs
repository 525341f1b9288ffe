/*
 * Custom height map where only the texture is settable; length, width, table and surface type are
 * all get-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICustomHeightMapInternal
    {
        double Length { get; }
        ITableInternal Table { get; }
        HeightTextureTypeInternal Texture { get; set; }
        HeightBasedSurfaceTypes Type { get; }
        double Width { get; }
    }
}
