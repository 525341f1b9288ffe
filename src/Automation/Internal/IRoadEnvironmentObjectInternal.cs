/*
 * Environment object placed by an advanced reference point, carrying an untyped lane mapping next
 * to a LaneMappingEnabled flag.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadEnvironmentObjectInternal
    {
        object LaneMapping { get; set; }
        bool LaneMappingEnabled { get; set; }
        IRoadReferencePointAdvancedInternal Position { get; }
    }
}
