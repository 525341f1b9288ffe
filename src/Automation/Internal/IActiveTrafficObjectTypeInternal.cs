/*
 * Traffic object type selector: Activate takes a string, and AvailableElements lists the types.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IActiveTrafficObjectTypeInternal
    {
        object Activate(string Value);
        object ActiveElement { get; }
        ITrafficObjectTypesInternal AvailableElements { get; }
    }
}
