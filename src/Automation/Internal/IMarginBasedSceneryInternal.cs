/*
 * Scenery contract whose one member is a settable margin.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IMarginBasedSceneryInternal
    {
        double Margin { get; set; }
    }
}
