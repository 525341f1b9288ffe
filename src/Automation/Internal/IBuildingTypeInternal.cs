/*
 * Building type selector; both Activate and ActiveElement are loosely typed.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBuildingTypeInternal
    {
        object Activate(object Type);
        object ActiveElement { get; }
    }
}
