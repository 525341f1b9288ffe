// Stand-in for the host's plugin host: the adapter through which a network file is handed to an export plugin.
using System.IO;
using torneTec.ModelDesk.PluginInterfaces.Enums;

namespace torneTec.ModelDesk.BaseLibraries.PluginHost
{
    public abstract partial class PluginExportHostAdapter
    {
        /// <summary>
        /// Exports the network file the host opened to the target file; false where there is no
        /// source file or the export fails.
        /// </summary>
        public bool ExportFile(string sourceFile, string targetFile, ExportTypes type)
        {
            if (string.IsNullOrEmpty(sourceFile) || !File.Exists(sourceFile) || string.IsNullOrEmpty(targetFile))
            {
                return false;
            }
            return Export(sourceFile, targetFile, type);
        }

        protected abstract bool Export(string sourceFile, string targetFile, ExportTypes type);
    }
}
