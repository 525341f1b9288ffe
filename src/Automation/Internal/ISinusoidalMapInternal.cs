/*
 * Sinusoidal height map with settable length, width, distance, height, profile count and profile
 * length, while MaxProfileCount and the height-based surface type are read-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISinusoidalMapInternal
    {
        double Distance { get; set; }
        double Height { get; set; }
        double Length { get; set; }
        int MaxProfileCount { get; }
        int ProfileCount { get; set; }
        double ProfileLength { get; set; }
        HeightBasedSurfaceTypes Type { get; }
        double Width { get; set; }
    }
}
