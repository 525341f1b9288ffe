/*
 * Custom friction map: settable length, width and friction texture, with get-only map kind,
 * surface type and table, so the table object itself cannot be replaced.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICustomFrictionMapInternal
    {
        CustomFrictionMapTypeInternal CustomMapType { get; }
        double Length { get; set; }
        ITableInternal Table { get; }
        FrictionTextureTypeInternal Texture { get; set; }
        FrictionBasedSurfaceTypes Type { get; }
        double Width { get; set; }
    }
}
