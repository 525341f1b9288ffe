/*
 * Five line drawing types: solid, dash, bicolor, Botts_Dots and broken.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum LineTypesInternal
    {
        Solid,
        Dash,
        Bicolor,
        Botts_Dots,
        Broken
    }
}
