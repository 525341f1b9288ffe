/*
 * Reference point facet carrying one settable angle, AngleZ.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointAngleZBasedInternal
    {
        double AngleZ { get; set; }
    }
}
