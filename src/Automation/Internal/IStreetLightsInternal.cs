/*
 * Street lights built purely from constant repetition and enabled based scenery members.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IStreetLightsInternal : IConstantRepititionBasedSceneryInternal, IEnabledBasedSceneryInternal
    {
    }
}
