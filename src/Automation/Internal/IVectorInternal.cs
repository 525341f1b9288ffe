/*
 * Settable vector of X, Y and tangent, unlike the memberless read-only vector.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IVectorInternal
    {
        double Tangent { get; set; }
        double X { get; set; }
        double Y { get; set; }
    }
}
