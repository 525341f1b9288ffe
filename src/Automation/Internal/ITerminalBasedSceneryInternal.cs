/*
 * Scenery whose start and end terminals are each a settable flag.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ITerminalBasedSceneryInternal
    {
        bool HasEndTerminal { get; set; }
        bool HasStartTerminal { get; set; }
    }
}
