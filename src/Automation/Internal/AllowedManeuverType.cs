/*
 * Lane link maneuver kinds; None is zero, so default means None.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum AllowedManeuverType
    {
        None,
        Straight,
        Left,
        Right,
        UTurn,
        All
    }
}
