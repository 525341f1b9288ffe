/*
 * Junction scenery selector; Activate and ActiveElement are loosely typed objects.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionSceneryInternal
    {
        object Activate(object Type);
        object ActiveElement { get; }
    }
}
