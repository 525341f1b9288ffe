/*
 * Contract for one lane. Drivability and width can be edited, while the index, outer line and V2X
 * properties are read-only. It holds predecessor and successor link collections and a call that
 * clears every lane link at once.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALane
    {
        bool IsDrivable { get; set; }
        int LaneIndex { get; }
        IMALineProperty OuterLine { get; }
        IMALaneLinks PredecessorLaneLinks { get; }
        IMALaneLinks SuccessorLaneLinks { get; }
        IMALaneV2XProperties V2X { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
        void RemoveAllLaneLinks();
    }
}
