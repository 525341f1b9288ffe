/*
 * Dash pattern with settable line and gap lengths.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IDashBasedLineInternal
    {
        double GapLength { get; set; }
        double LineLength { get; set; }
    }
}
