/*
 * Line selector: Activate takes a line type, ActiveElement exposes the current one.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IActiveLineInternal
    {
        object Activate(LineTypesInternal Type);
        object ActiveElement { get; }
    }
}
