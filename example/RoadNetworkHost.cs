/*
 * Builds a RoadNetwork, registers traffic object and serializer services on the shared
 * FactoryManager, and wraps the network in a RoadNetworkAutomation bound to the given file path.
 * One handler answers the network methods the automation raises: Save writes to the bound path,
 * SaveAs writes to the path it is given, and any other method reads the bound file. Write and Read
 * use one XML layout, but Read restores only the Name, Author and Description attributes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace RoadNetworkExample
{
    /// <summary>
    /// Does the host editor's part for a script: creates the network, wraps it for automation and
    /// answers Save, SaveAs and Download with a plain XML file of the network.
    /// </summary>
    public static class RoadNetworkHost
    {
        /// <summary>
        /// Opens a new network that is saved to <paramref name="filePath"/>; the traffic objects are
        /// the files under the Objects folder next to it, and shapes export through the host's
        /// serializer.
        /// </summary>
        public static IMARoadNetwork Open(string filePath)
        {
            // GetFullPath comes first so a bare name such as "net.xml" resolves against the
            // current directory; GetDirectoryName alone would return an empty string for it.
            string objectsFolder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), TrafficObjectService.ObjectsFolderName);
            FactoryManager.Instance.Register<ITrafficObjectServiceHolder>(new TrafficObjectServiceHolder(TrafficObjectService.FromObjectsFolder(objectsFolder)));
            FactoryManager.Instance.Register<IXmlDataContractSerializerFactory>(new XmlDataContractSerializerFactory());
            RoadNetwork network = new RoadNetwork();
            // The name is the file name without extension, e.g. "roads/city.xml" gives "city".
            network.Name = Path.GetFileNameWithoutExtension(filePath);
            RoadNetworkAutomation automation = new RoadNetworkAutomation(network, filePath);
            automation.CallARoadNetworkMethodHandler += (sender, method, path, overwriteExisting) =>
            {
                switch (method)
                {
                    case RoadNetworkEventTypes.Save:
                        return Write(network, filePath);
                    case RoadNetworkEventTypes.SaveAs:
                        // With overwriteExisting false and the target present, && stops before
                        // Write, so nothing is written and false is returned.
                        return (overwriteExisting || !File.Exists(path)) && Write(network, path);
                    default:
                        // Every other method reloads from the bound filePath and ignores the path
                        // argument.
                        return Read(network, filePath);
                }
            };
            return automation;
        }

        private static bool Write(RoadNetwork network, string path)
        {
            // A null or empty path returns false before Path.GetFullPath would throw on it.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(directory);
            // XAttribute rejects null values, hence the empty-string fallbacks; roads carry Name
            // and Length, junctions and routes only Name, and Save replaces any existing file.
            new XElement("RoadNetwork",
                new XAttribute("Name", network.Name ?? string.Empty),
                new XAttribute("Author", network.Author ?? string.Empty),
                new XAttribute("Description", network.Description ?? string.Empty),
                network.Roads.Select(road => new XElement("Road", new XAttribute("Name", road.Name), new XAttribute("Length", road.Length))),
                network.Junctions.Select(junction => new XElement("Junction", new XAttribute("Name", junction.Name))),
                network.Routes.Select(route => new XElement("Route", new XAttribute("Name", route.Name))))
                .Save(path);
            return true;
        }

        private static bool Read(RoadNetwork network, string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }

            XElement root = XElement.Load(path);
            // The explicit string cast yields null when an attribute is absent, so a file without
            // Author clears the network's author instead of failing.
            network.Name = (string)root.Attribute("Name");
            network.Author = (string)root.Attribute("Author");
            network.Description = (string)root.Attribute("Description");
            return true;
        }
    }
}
