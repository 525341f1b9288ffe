/*
 * Scenery exposing a read-only reflector post, whose own type has no members.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReflectorPostBasedSceneryInternal
    {
        IReflectorPostInternal ReflectorPost { get; }
    }
}
