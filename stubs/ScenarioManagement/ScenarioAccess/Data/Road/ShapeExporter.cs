// Stand-in for the host's shape MAT-file export: not the MAT format, a plain text file with the shape's type, name, description, its kind's settings and nodes that ShapeImporter reads back.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ShapeExporter
    {
        public const string FileHeader = "ShapeFile 1";

        /// <summary>
        /// Writes the shape to the file; false where it cannot be written.
        /// </summary>
        public bool ExportMatFile(string filePath, Shape shape)
        {
            if (string.IsNullOrEmpty(filePath) || shape == null)
            {
                return false;
            }

            StringBuilder text = new StringBuilder();
            text.Append(FileHeader).Append('\n');
            text.Append("Type ").Append(TypeName(shape.ShapeObject.Type)).Append('\n');
            text.Append("Name ").Append(OneLine(shape.Name)).Append('\n');
            text.Append("Description ").Append(OneLine(shape.Description)).Append('\n');
            // Every setting of the kind (geometry before the sizes it brings, as declared), by name.
            foreach (PropertyInfo property in shape.ShapeObject.GetType().GetProperties())
            {
                if (property.SetMethod != null && property.SetMethod.IsPublic)
                {
                    text.Append(property.Name).Append(' ').Append(Text(property.GetValue(shape.ShapeObject))).Append('\n');
                }
            }
            if (shape.ShapeObject is RepeatingObject repeating && repeating.TrafficObjectContainer.TrafficObjectPath != null)
            {
                text.Append("TrafficObject ").Append(repeating.TrafficObjectContainer.TrafficObjectPath).Append('\n');
            }
            // Node S D (road) or X Y (junction), then its section type and a spline's two angles.
            foreach (INode node in shape.ReadOnlyNodes)
            {
                text.Append("Node ").Append(Text(node.RelativePosition.X)).Append(' ').Append(Text(node.RelativePosition.Y));
                switch (node)
                {
                    case RoadNode roadNode:
                        text.Append(' ').Append(roadNode.SectionType);
                        break;
                    case JunctionNodeSpline spline:
                        text.Append(' ').Append(spline.SectionType).Append(' ').Append(Text(spline.StartAngle)).Append(' ').Append(Text(spline.Tangent));
                        break;
                }
                text.Append('\n');
            }

            try
            {
                File.WriteAllText(filePath, text.ToString());
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is NotSupportedException || e is ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// The kind's own name (the enum has further names for the same kinds).
        /// </summary>
        internal static string TypeName(ShapeObjectTypes type)
        {
            switch (type)
            {
                case ShapeObjectTypes.Line:
                    return "Line";
                case ShapeObjectTypes.ContinuousObject:
                    return "ContinuousObject";
                case ShapeObjectTypes.RepeatingObject:
                    return "RepeatingObject";
                case ShapeObjectTypes.TrajectoryObject:
                    return "TrajectoryObject";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        private static string Text(object value)
        {
            return OneLine(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static string OneLine(string value)
        {
            return (value ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
        }
    }
}
