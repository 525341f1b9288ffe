namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ITreeLineInternal : IConstantRepititionBasedSceneryInternal, IEnabledBasedSceneryInternal
    {
    }
}
