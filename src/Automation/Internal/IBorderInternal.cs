/*
 * Junction border with an outer line, junction scenery and a settable entry-or-exit type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBorderInternal
    {
        ILinePropertyInternal OuterLine { get; }
        IJunctionSceneryInternal Scenery { get; }
        BorderTypeInternal Type { get; set; }
    }
}
