/*
 * Advanced reference point whose one setting turns absolute coordinates on or off.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadReferencePointAdvancedInternal
    {
        bool EnableAbsoluteCoordinates { get; set; }
    }
}
