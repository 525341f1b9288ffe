// Stand-in for the host's road data model: one line of a lane border and the space to the next line.
using System.Drawing;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LineConnector : LaneDataObject, ILineConnector
    {
        private ISolidLine line;
        private double lineDistance = 0.12;
        private double margin;
        private Color lineDistanceColor = Color.Black;
        private LineDistanceTextureTypes lineDistanceTexture = LineDistanceTextureTypes.Full;

        public LineConnector() : this(SingleLineTypes.Solid)
        {
        }

        public LineConnector(SingleLineTypes lineType)
        {
            line = SolidLine.Create(lineType, null);
        }

        public ISolidLine Line
        {
            get { return line; }
        }

        public SingleLineTypes LineType
        {
            get { return line.Type; }
        }

        public ILineConnector AdditionalConnector { get; internal set; }

        /// <summary>
        /// The distance to the next line; a negative distance is refused.
        /// </summary>
        public double LineDistance
        {
            get { return lineDistance; }
            set { Set(ref lineDistance, value, value >= 0); }
        }

        /// <summary>
        /// A negative margin is refused.
        /// </summary>
        public double Margin
        {
            get { return margin; }
            set { Set(ref margin, value, value >= 0); }
        }

        public Color LineDistanceColor
        {
            get { return lineDistanceColor; }
            set { Set(ref lineDistanceColor, value); }
        }

        public LineDistanceTextureTypes LineDistanceTexture
        {
            get { return lineDistanceTexture; }
            set { Set(ref lineDistanceTexture, value); }
        }

        /// <summary>
        /// Replaces the line by a new line of the given kind that keeps offset, width and color.
        /// </summary>
        public void ChangeLineType(SingleLineTypes lineType)
        {
            if (line.Type == lineType)
            {
                return;
            }

            line = SolidLine.Create(lineType, line);
            OnPropertyChanged(nameof(Line));
            OnPropertyChanged(nameof(LineType));
        }
    }
}
