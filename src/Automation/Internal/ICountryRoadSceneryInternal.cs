/*
 * Country road scenery combining bridge item and reflector post members, plus trees.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ICountryRoadSceneryInternal : IBridgeItemBasedSceneryInternal, IReflectorPostBasedSceneryInternal
    {
        IForestInternal Trees { get; }
    }
}
