/*
 * Clothoid segment with settable length, radius and infinite flag, plus a get-only absolute end
 * vector.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IClothoidInternal
    {
        IReadOnlyVectorInternal AbsoluteEndVector { get; }
        bool IsInfinite { get; set; }
        double Length { get; set; }
        double Radius { get; set; }
    }
}
