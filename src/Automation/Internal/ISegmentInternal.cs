/*
 * Segment with an Activate call taking an untyped type and a read-only untyped active element.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISegmentInternal
    {
        object Activate(object Type);
        object ActiveElement { get; }
    }
}
