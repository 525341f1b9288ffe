/*
 * Basic road reference point with settable S and D values.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadReferencePointBasicInternal
    {
        double D { get; set; }
        double S { get; set; }
    }
}
