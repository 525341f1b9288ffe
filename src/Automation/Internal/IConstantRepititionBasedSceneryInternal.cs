/*
 * Repetition-based scenery settings: settable Distance, Interval and Offset doubles.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IConstantRepititionBasedSceneryInternal
    {
        double Distance { get; set; }
        double Interval { get; set; }
        double Offset { get; set; }
    }
}
