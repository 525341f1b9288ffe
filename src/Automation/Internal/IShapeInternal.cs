/*
 * Shape with an untyped Activate call and active element, plus export to a path.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeInternal
    {
        object Activate(object Type);
        object ActiveElement { get; }
        bool Export(string Path, bool OverwriteExisting);
    }
}
