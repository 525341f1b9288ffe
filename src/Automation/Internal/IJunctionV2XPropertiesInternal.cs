/*
 * Junction V2X settings: an Enabled switch, settable lane width and get-only traffic light
 * controller.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionV2XPropertiesInternal
    {
        bool Enabled { get; set; }
        double LaneWidth { get; set; }
        IV2XTrafficLightControllerInternal TrafficLightController { get; }
    }
}
