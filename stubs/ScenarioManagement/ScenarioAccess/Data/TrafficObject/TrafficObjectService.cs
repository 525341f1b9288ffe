// Stand-in for the host's traffic object library: the list of traffic objects the host offers (those under its Objects folder).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject
{
    public partial class TrafficObjectService : ITrafficObjectService
    {
        public const string ObjectsFolderName = "Objects";

        private readonly Dictionary<string, TrafficObject> objectsByName = new Dictionary<string, TrafficObject>(StringComparer.Ordinal);

        private readonly List<string> names = new List<string>();

        /// <summary>
        /// A service that offers no traffic objects.
        /// </summary>
        private TrafficObjectService()
        {
            TrafficObjects = new ReadOnlyCollection<string>(names);
        }

        /// <summary>
        /// A service offering the given traffic objects; each Path must start with the Objects folder.
        /// </summary>
        public TrafficObjectService(IEnumerable<TrafficObject> trafficObjects) : this()
        {
            foreach (TrafficObject trafficObject in trafficObjects)
            {
                Add(trafficObject);
            }
        }

        public IReadOnlyList<string> TrafficObjects { get; }

        /// <summary>
        /// Lists the files below an Objects folder: each file is a traffic object named by its path
        /// relative to the folder without extension, with the file as its geometry. A file of plain
        /// Name=value lines gives its Dynamic, Orientation and Description. A missing folder gives a
        /// service without traffic objects.
        /// </summary>
        public static TrafficObjectService FromObjectsFolder(string objectsFolder)
        {
            List<TrafficObject> found = new List<TrafficObject>();
            if (objectsFolder != null && Directory.Exists(objectsFolder))
            {
                HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);
                IEnumerable<string> files = Directory.GetFiles(objectsFolder, "*", SearchOption.AllDirectories)
                    .OrderBy(file => file, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    string relative = System.IO.Path.GetRelativePath(objectsFolder, file);
                    string name = Normalize(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(relative), System.IO.Path.GetFileNameWithoutExtension(relative)));
                    if (seen.Add(name))
                    {
                        TrafficObject trafficObject = new TrafficObject
                        {
                            Name = System.IO.Path.GetFileName(name),
                            Description = string.Empty,
                            Path = ObjectsFolderName + System.IO.Path.DirectorySeparatorChar + name,
                            DAEPath = System.IO.Path.GetFullPath(file),
                            SimulationID = found.Count + 1,
                        };
                        ReadSettings(trafficObject, file);
                        found.Add(trafficObject);
                    }
                }
            }
            return new TrafficObjectService(found);
        }

        /// <summary>
        /// Takes Dynamic, Orientation and Description from the file's Name=value lines; other lines
        /// and values that do not parse leave the defaults.
        /// </summary>
        private static void ReadSettings(TrafficObject trafficObject, string file)
        {
            foreach (string line in File.ReadLines(file))
            {
                string[] pair = line.Split('=', 2);
                switch (pair.Length == 2 ? pair[0].Trim() : null)
                {
                    case "Dynamic":
                        if (bool.TryParse(pair[1].Trim(), out bool dynamic))
                        {
                            trafficObject.Dynamic = dynamic;
                        }
                        break;
                    case "Orientation":
                        if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double orientation))
                        {
                            trafficObject.Orientation = orientation;
                        }
                        break;
                    case "Description":
                        trafficObject.Description = pair[1];
                        break;
                }
            }
        }

        public ITrafficObject GetTrafficObject(string path)
        {
            string name = RelativeName(path);
            if (name != null && objectsByName.TryGetValue(name, out TrafficObject trafficObject))
            {
                return trafficObject;
            }
            return null;
        }

        private void Add(TrafficObject trafficObject)
        {
            string name = RelativeName(trafficObject.Path);
            if (name == null)
            {
                throw new ArgumentException("The path of a traffic object must start with the Objects folder.");
            }
            if (objectsByName.ContainsKey(name))
            {
                throw new ArgumentException("Traffic object listed twice: " + name);
            }
            objectsByName.Add(name, trafficObject);
            names.Add(name);
        }

        /// <summary>
        /// The path relative to the Objects folder, or null if the path does not start with it.
        /// </summary>
        private static string RelativeName(string path)
        {
            if (path == null)
            {
                return null;
            }
            string normalized = Normalize(path);
            string prefix = ObjectsFolderName + System.IO.Path.DirectorySeparatorChar;
            if (!normalized.StartsWith(prefix, StringComparison.Ordinal) || normalized.Length == prefix.Length)
            {
                return null;
            }
            return normalized.Substring(prefix.Length);
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', System.IO.Path.DirectorySeparatorChar).Replace('/', System.IO.Path.DirectorySeparatorChar);
        }
    }
}
