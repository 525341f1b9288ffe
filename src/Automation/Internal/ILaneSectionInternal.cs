/*
 * Lane section with settable border widths, length, name, reference line offset, transition length
 * and preferred direct and oncoming lane indices; Index, S, RoadWidth, center lane and lanes are
 * get-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILaneSectionInternal
    {
        double BorderWidthLeft { get; set; }
        double BorderWidthRight { get; set; }
        ICenterLaneInternal CenterLane { get; }
        int Index { get; }
        ILanesInternal Lanes { get; }
        double Length { get; set; }
        string Name { get; set; }
        double OffsetReferenceLine { get; set; }
        int PreferredDirectLaneIndex { get; set; }
        int PreferredOncomingLaneIndex { get; set; }
        double RoadWidth { get; }
        double S { get; }
        double TransitionLength { get; set; }
    }
}
