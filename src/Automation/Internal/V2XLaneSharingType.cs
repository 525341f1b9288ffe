/*
 * Two V2X lane sharing values: NONE, which is zero and so the default, and privateEntitlement.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum V2XLaneSharingType
    {
        NONE,
        privateEntitlement
    }
}
