/*
 * Signal group with a read-only ID and signal list, plus a settable name and description.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IV2XSignalGroupInternal
    {
        string Description { get; set; }
        int ID { get; }
        string Name { get; set; }
        IV2XSignalsInternal Signals { get; }
    }
}
