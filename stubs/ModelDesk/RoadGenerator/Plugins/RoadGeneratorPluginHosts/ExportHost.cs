// Stand-in for the host's OpenDRIVE exporter: not a converter of road geometry, it writes an .xodr file listing the network's header, roads and junctions as the host's network file holds them.
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using torneTec.ModelDesk.PluginInterfaces.Enums;

namespace torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts
{
    public partial class ExportHost
    {
        /// <summary>
        /// Reads the host's network file (a RoadNetwork element with Name, Author and Description,
        /// and Road and Junction elements with a Name and, where given, a Length) and writes the
        /// OpenDRIVE file. False where the type is not supported, the source is not a network file,
        /// or the target cannot be written.
        /// </summary>
        public bool Export(string sourceFile, string targetFile, ExportTypes type)
        {
            if (type != ExportTypes.OpenDrive)
            {
                return false;
            }

            XElement network;
            try
            {
                network = XElement.Load(sourceFile);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
            {
                return false;
            }
            if (network.Name.LocalName != "RoadNetwork")
            {
                return false;
            }

            XElement header = new XElement("header",
                new XAttribute("revMajor", 1),
                new XAttribute("revMinor", 6),
                new XAttribute("name", (string)network.Attribute("Name") ?? string.Empty),
                new XAttribute("vendor", (string)network.Attribute("Author") ?? string.Empty));
            string description = (string)network.Attribute("Description");
            if (!string.IsNullOrEmpty(description))
            {
                header.Add(new XElement("userData", new XAttribute("code", "description"), new XAttribute("value", description)));
            }

            XElement openDrive = new XElement("OpenDRIVE", header);
            int id = 1;
            foreach (XElement road in network.Elements("Road"))
            {
                XElement element = new XElement("road",
                    new XAttribute("name", (string)road.Attribute("Name") ?? string.Empty),
                    new XAttribute("id", id++),
                    new XAttribute("junction", -1));
                double? length = ReadLength(road);
                if (length.HasValue)
                {
                    element.Add(new XAttribute("length", length.Value.ToString("R", CultureInfo.InvariantCulture)));
                }
                openDrive.Add(element);
            }
            foreach (XElement junction in network.Elements("Junction"))
            {
                openDrive.Add(new XElement("junction",
                    new XAttribute("name", (string)junction.Attribute("Name") ?? string.Empty),
                    new XAttribute("id", id++)));
            }

            try
            {
                new XDocument(new XDeclaration("1.0", "utf-8", null), openDrive).Save(targetFile);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is NotSupportedException || e is ArgumentException)
            {
                return false;
            }
        }

        private static double? ReadLength(XElement road)
        {
            string text = (string)road.Attribute("Length");
            if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double length))
            {
                return length;
            }
            return null;
        }
    }
}
