/*
 * Curbstone with settable height and width.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICurbstoneInternal
    {
        double Height { get; set; }
        double Width { get; set; }
    }
}
