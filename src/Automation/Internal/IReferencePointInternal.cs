/*
 * Basic reference point made of two settable values, S and D.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IReferencePointInternal
    {
        double D { get; set; }
        double S { get; set; }
    }
}
