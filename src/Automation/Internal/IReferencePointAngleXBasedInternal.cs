/*
 * Reference point facet carrying one settable angle, AngleX.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointAngleXBasedInternal
    {
        double AngleX { get; set; }
    }
}
