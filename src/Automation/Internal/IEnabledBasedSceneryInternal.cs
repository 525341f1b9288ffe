/*
 * Scenery that can be switched on or off via Enabled.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IEnabledBasedSceneryInternal
    {
        bool Enabled { get; set; }
    }
}
