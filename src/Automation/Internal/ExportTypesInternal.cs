/*
 * Export formats; OpenDrive is the only member and so the default.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum ExportTypesInternal
    {
        OpenDrive
    }
}
