// Stand-in for the host's shape MAT-file import: not the MAT format, reads back the plain text file ShapeExporter writes into a new shape.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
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
            List<Point> nodes = new List<Point>();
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
                        if (parts.Length != 2
                            || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                            || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                        {
                            message = "Line " + (i + 1) + " is not a node.";
                            return null;
                        }
                        nodes.Add(new Point(x, y));
                        break;
                    case "":
                        break;
                    default:
                        message = "Line " + (i + 1) + " is not understood.";
                        return null;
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
            message = string.Empty;
            return shape;
        }
    }
}
