/*
 * Contract for one lane section. It covers border widths, length, name, offset from the reference
 * line, preferred lane indices and transition length, plus a center lane and lane collection that
 * cannot be replaced.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALaneSection
    {
        double BorderWidthLeft { get; set; }
        double BorderWidthRight { get; set; }
        IMACenterLane CenterLane { get; }
        int Index { get; }
        IMALanes Lanes { get; }
        double Length { get; set; }
        string Name { get; set; }
        double OffsetReferenceLine { get; set; }
        int PreferredDirectLaneIndex { get; set; }
        int PreferredOncomingLaneIndex { get; set; }
        /// <summary>
        /// RoadWidth and S have getters only, unlike the settable sizes above them.
        /// </summary>
        double RoadWidth { get; }
        double S { get; }
        double TransitionLength { get; set; }
        bool AddAlias(string PropertyName);
    }
}
