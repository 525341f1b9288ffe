/*
 * How a texture map is oriented: aligned with the road, not aligned, free or orthogonal.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum TextureMapOrientationTypesInternal
    {
        AlignedWithRoad,
        NotAlignedWithRoad,
        Free,
        Orthogonal
    }
}
