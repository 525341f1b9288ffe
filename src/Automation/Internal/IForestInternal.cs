/*
 * Forest scenery: an Enabled switch plus settable density and width.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IForestInternal : IEnabledBasedSceneryInternal
    {
        ForestDensityTypeInternal Density { get; set; }
        double Width { get; set; }
    }
}
