using System;
using System.IO;
using RoadNetworkExample;
using torneTec.ModelDesk.RoadGenerator.Automation;

namespace RoadNetworkTests
{
    /// <summary>
    /// Opens a network the way a script gets it, with its file in a folder of its own.
    /// </summary>
    internal static class Host
    {
        public static IMARoadNetwork Open(out string filePath)
        {
            string folder = Path.Combine(Path.GetTempPath(), "roadnet-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            filePath = Path.Combine(folder, "net.xml");
            return RoadNetworkHost.Open(filePath);
        }

        public static IMARoadNetwork Open()
        {
            return Open(out _);
        }
    }
}
