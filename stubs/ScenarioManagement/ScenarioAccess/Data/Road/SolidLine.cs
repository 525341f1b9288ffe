// Stand-in for the host's road data model: a single solid line (also a Botts dots or broken line).
using System.Drawing;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class SolidLine : LaneDataObject, ISolidLine
    {
        private readonly SingleLineTypes type;
        private double offset;
        private double width = 0.12;
        private Color lineColor = Color.White;

        protected SolidLine(SingleLineTypes type)
        {
            this.type = type;
        }

        /// <summary>
        /// Creates a line of the given kind that takes over offset, width and color of the given line.
        /// </summary>
        public static SolidLine Create(SingleLineTypes type, ISolidLine takeOverFrom)
        {
            SolidLine line;
            switch (type)
            {
                case SingleLineTypes.Dashed:
                    line = new DashLine();
                    break;
                case SingleLineTypes.Bicolor:
                    line = new BicolorLine();
                    break;
                default:
                    line = new SolidLine(type);
                    break;
            }

            if (takeOverFrom != null)
            {
                line.offset = takeOverFrom.Offset;
                line.width = takeOverFrom.Width;
                line.lineColor = takeOverFrom.LineColor;
            }

            return line;
        }

        public SingleLineTypes Type
        {
            get { return type; }
        }

        public double Offset
        {
            get { return offset; }
            set { Set(ref offset, value); }
        }

        /// <summary>
        /// A width that is not greater than zero is refused.
        /// </summary>
        public double Width
        {
            get { return width; }
            set { Set(ref width, value, value > 0); }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { Set(ref lineColor, value); }
        }
    }
}
