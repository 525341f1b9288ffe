// Stand-in for the host's shape MAT-file import: not the MAT format, reads back the plain text file ShapeExporter writes into a new shape.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ShapeImporter
    {
        /// <summary>
        /// Reads a shape for an element of the given kind (a road or junction shape, without owner);
        /// null, with the reason in message, where the file is missing or not a shape file.
        /// </summary>
        public IShape ImportMatFile(string filePath, RoadNetworkTypes elementType, out string message)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                message = "The file does not exist.";
                return null;
            }

            string[] lines;
            try
            {
                lines = File.ReadAllLines(filePath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                message = e.Message;
                return null;
            }

            if (lines.Length == 0 || lines[0] != ShapeExporter.FileHeader)
            {
                message = "The file is not a shape file.";
                return null;
            }

            ShapeObjectTypes? type = null;
            string name = null;
            string description = null;
            string trafficObjectPath = null;
            List<Point> nodes = new List<Point>();
            List<string[]> nodeSections = new List<string[]>();
            List<(int Line, string Name, string Value)> settings = new List<(int, string, string)>();
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                int space = line.IndexOf(' ');
                string key = space < 0 ? line : line.Substring(0, space);
                string value = space < 0 ? string.Empty : line.Substring(space + 1);
                switch (key)
                {
                    case "Type":
                        if (Enum.TryParse(value, false, out ShapeObjectTypes parsed) && Enum.IsDefined(typeof(ShapeObjectTypes), parsed))
                        {
                            type = parsed;
                        }
                        break;
                    case "Name":
                        name = value;
                        break;
                    case "Description":
                        description = value;
                        break;
                    case "Node":
                        string[] parts = value.Split(' ');
                        if (parts.Length < 2
                            || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                            || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                        {
                            message = "Line " + (i + 1) + " is not a node.";
                            return null;
                        }
                        nodes.Add(new Point(x, y));
                        nodeSections.Add(parts.Skip(2).ToArray());
                        break;
                    case "TrafficObject":
                        trafficObjectPath = value;
                        break;
                    case "":
                        break;
                    default:
                        settings.Add((i + 1, key, value));
                        break;
                }
            }

            if (type == null || name == null || nodes.Count < 2)
            {
                message = "The file lacks the shape's type, name or nodes.";
                return null;
            }

            Shape shape = elementType == RoadNetworkTypes.Junction ? new JunctionShape() : new RoadShape();
            try
            {
                shape.ChangeShapeObjectType(type.Value);
            }
            catch (ArgumentOutOfRangeException)
            {
                message = "The file names a shape type that cannot be built.";
                return null;
            }
            shape.Name = name;
            shape.Description = description;
            shape.SetNodes(nodes);
            foreach ((int line, string settingName, string settingValue) in settings)
            {
                if (!TrySet(shape.ShapeObject, settingName, settingValue))
                {
                    message = "Line " + line + " is not understood.";
                    return null;
                }
            }
            if (shape.ShapeObject is RepeatingObject repeating)
            {
                repeating.TrafficObjectContainer.TrafficObjectPath = trafficObjectPath;
            }
            for (int n = 0; n < nodes.Count; n++)
            {
                if (!TrySetSection(shape, n, nodeSections[n]))
                {
                    message = "Node " + (n + 1) + " has a section the shape cannot take.";
                    return null;
                }
            }
            message = string.Empty;
            return shape;
        }

        /// <summary>
        /// Gives the node the section type written after its place, and a junction's spline node its
        /// start angle and tangent; false where they do not fit the shape.
        /// </summary>
        private static bool TrySetSection(Shape shape, int index, string[] section)
        {
            INode node = shape.ReadOnlyNodes[index];
            if (section.Length == 0)
            {
                return true;
            }
            if (shape is RoadShape roadShape && section.Length == 1 && Enum.TryParse(section[0], out RoadSectionTypes roadType))
            {
                roadShape.ChangeNodeType(node, roadType);
                return true;
            }
            if (shape is JunctionShape junctionShape && section.Length == 3 && section[0] == nameof(JunctionSectionTypes.Spline))
            {
                junctionShape.ChangeNodeType(node, JunctionSectionTypes.Spline);
                JunctionNodeSpline spline = (JunctionNodeSpline)shape.ReadOnlyNodes[index];
                return TrySet(spline, nameof(spline.StartAngle), section[1]) && TrySet(spline, nameof(spline.Tangent), section[2]);
            }
            return false;
        }

        /// <summary>
        /// Sets the public property of that name from its text; false where there is none or the text
        /// is no value of its type.
        /// </summary>
        private static bool TrySet(object target, string name, string text)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property?.SetMethod == null || !property.SetMethod.IsPublic)
            {
                return false;
            }
            Type type = property.PropertyType;
            try
            {
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
                return true;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }
    }
}
