/*
 * Reference point facet carrying one settable angle, AngleY.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointAngleYBasedInternal
    {
        double AngleY { get; set; }
    }
}
