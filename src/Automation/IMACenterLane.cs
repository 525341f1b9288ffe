/*
 * COM-visible center lane: width and drivability are settable, left and right lines and
 * predecessor and successor lane links are read-only sub-objects, and RemoveAllLaneLinks returns
 * nothing.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACenterLane
    {
        bool IsDrivable { get; set; }
        int LaneIndex { get; }
        IMALineProperty LeftLine { get; }
        IMALaneLinks PredecessorLaneLinks { get; }
        IMALineProperty RightLine { get; }
        IMALaneLinks SuccessorLaneLinks { get; }
        IMALaneV2XProperties V2X { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
        void RemoveAllLaneLinks();
    }
}
