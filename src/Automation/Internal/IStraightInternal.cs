/*
 * Straight segment with a settable length and a read-only absolute end vector.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IStraightInternal
    {
        IReadOnlyVectorInternal AbsoluteEndVector { get; }
        double Length { get; set; }
    }
}
