// Stand-in for the host's plugin interfaces: the file formats a network can be exported to.
namespace torneTec.ModelDesk.PluginInterfaces.Enums
{
    public enum ExportTypes
    {
        OpenDrive
    }
}
