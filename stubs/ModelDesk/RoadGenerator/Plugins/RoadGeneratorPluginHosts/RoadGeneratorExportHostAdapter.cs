// Stand-in for the host's road generator plugin hosts: hands exports to the road generator's export host.
using System;
using torneTec.ModelDesk.BaseLibraries.PluginHost;
using torneTec.ModelDesk.PluginInterfaces.Enums;

namespace torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts
{
    public partial class RoadGeneratorExportHostAdapter : PluginExportHostAdapter
    {
        private readonly ExportHost host;

        public RoadGeneratorExportHostAdapter(ExportHost host)
        {
            this.host = host ?? throw new ArgumentNullException(nameof(host));
        }

        protected override bool Export(string sourceFile, string targetFile, ExportTypes type)
        {
            return host.Export(sourceFile, targetFile, type);
        }
    }
}
