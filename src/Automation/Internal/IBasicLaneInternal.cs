/*
 * Basic lane with settable width and drivability, predecessor and successor lane link lists, V2X
 * properties, and a RemoveAllLaneLinks call.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBasicLaneInternal
    {
        bool IsDrivable { get; set; }
        int LaneIndex { get; }
        ILaneLinksInternal PredecessorLaneLinks { get; }
        void RemoveAllLaneLinks();
        ILaneLinksInternal SuccessorLaneLinks { get; }
        ILaneV2XPropertiesInternal V2X { get; }
        double Width { get; set; }
    }
}
