/*
 * Circular segment with settable angle, length and radius, and a get-only absolute end vector.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICircularInternal
    {
        IReadOnlyVectorInternal AbsoluteEndVector { get; }
        double Angle { get; set; }
        double Length { get; set; }
        double Radius { get; set; }
    }
}
