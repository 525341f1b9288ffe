// Stand-in for the host's shape MAT-file export: not the MAT format, a plain text file with the shape's type, name, description and nodes that ShapeImporter reads back.
using System;
using System.Globalization;
using System.IO;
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
            foreach (INode node in shape.ReadOnlyNodes)
            {
                text.Append("Node ")
                    .Append(node.RelativePosition.X.ToString("R", CultureInfo.InvariantCulture)).Append(' ')
                    .Append(node.RelativePosition.Y.ToString("R", CultureInfo.InvariantCulture)).Append('\n');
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

        private static string OneLine(string value)
        {
            return (value ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
        }
    }
}
