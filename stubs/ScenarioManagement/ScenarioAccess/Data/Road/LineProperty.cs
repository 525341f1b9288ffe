// Stand-in for the host's road data model: the lines that mark one lane border, as a chain of line
// connectors, and the preset they were built from.
using System.Collections.Generic;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LineProperty : LaneDataObject, ILineProperty
    {
        public const int MaxLineCount = 4;

        private LineConnector lineConnector;
        private LineTypes lineType;

        public LineProperty() : this(LineTypes.Solid)
        {
        }

        public LineProperty(LineTypes lineType)
        {
            this.lineType = lineType;
            BuildChain(PresetLines(lineType));
        }

        public ILineConnector LineConnector
        {
            get { return lineConnector; }
        }

        public IEnumerable<LineConnector> Connectors
        {
            get
            {
                for (LineConnector c = lineConnector; c != null; c = (LineConnector)c.AdditionalConnector)
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// The number of lines; setting it keeps the first lines and adds solid lines or drops lines
        /// at the end. A count below zero or above MaxLineCount is refused.
        /// </summary>
        public int LineCount
        {
            get
            {
                int count = 0;
                foreach (LineConnector c in Connectors)
                {
                    count++;
                }

                return count;
            }
            set
            {
                if (value < 0 || value > MaxLineCount || value == LineCount)
                {
                    return;
                }

                ResizeChain(value);
                OnPropertyChanged(nameof(LineConnector));
                OnPropertyChanged(nameof(LineCount));
                OnPropertyChanged(nameof(WidthOfLine));
            }
        }

        /// <summary>
        /// The preset; setting it sets the number of lines and the kind of each line.
        /// </summary>
        public LineTypes LineType
        {
            get { return lineType; }
            set
            {
                SingleLineTypes[] lines = PresetLines(value);
                lineType = value;
                if (lines.Length != LineCount)
                {
                    ResizeChain(lines.Length);
                    OnPropertyChanged(nameof(LineConnector));
                    OnPropertyChanged(nameof(LineCount));
                }

                int i = 0;
                foreach (LineConnector c in Connectors)
                {
                    c.ChangeLineType(lines[i++]);
                }

                OnPropertyChanged(nameof(LineType));
                OnPropertyChanged(nameof(WidthOfLine));
            }
        }

        /// <summary>
        /// The width of all lines together with the distances between them.
        /// </summary>
        public double WidthOfLine
        {
            get
            {
                double width = 0;
                foreach (LineConnector c in Connectors)
                {
                    width += c.Line.Width;
                    if (c.AdditionalConnector != null)
                    {
                        width += c.LineDistance;
                    }
                }

                return width;
            }
        }

        private static SingleLineTypes[] PresetLines(LineTypes preset)
        {
            switch (preset)
            {
                case LineTypes.Solid:
                    return new[] { SingleLineTypes.Solid };
                case LineTypes.DoubleSolid:
                case LineTypes.SolidDouble:
                    return new[] { SingleLineTypes.Solid, SingleLineTypes.Solid };
                case LineTypes.SolidBroken:
                    return new[] { SingleLineTypes.Solid, SingleLineTypes.Dashed };
                case LineTypes.BrokenSolid:
                    return new[] { SingleLineTypes.Dashed, SingleLineTypes.Solid };
                case LineTypes.BrokenSolidDouble:
                    return new[] { SingleLineTypes.Dashed, SingleLineTypes.Solid, SingleLineTypes.Solid };
                case LineTypes.Dashed:
                    return new[] { SingleLineTypes.Dashed };
                case LineTypes.DoubleDashed:
                    return new[] { SingleLineTypes.Dashed, SingleLineTypes.Dashed };
                default:
                    return new SingleLineTypes[0];
            }
        }

        private void BuildChain(SingleLineTypes[] lines)
        {
            lineConnector = null;
            for (int i = lines.Length - 1; i >= 0; i--)
            {
                LineConnector c = new LineConnector(lines[i]);
                c.AdditionalConnector = lineConnector;
                lineConnector = c;
            }
        }

        private void ResizeChain(int count)
        {
            if (count == 0)
            {
                lineConnector = null;
                return;
            }

            if (lineConnector == null)
            {
                lineConnector = new LineConnector();
            }

            LineConnector last = lineConnector;
            for (int i = 1; i < count; i++)
            {
                if (last.AdditionalConnector == null)
                {
                    last.AdditionalConnector = new LineConnector();
                }

                last = (LineConnector)last.AdditionalConnector;
            }

            last.AdditionalConnector = null;
        }
    }
}
