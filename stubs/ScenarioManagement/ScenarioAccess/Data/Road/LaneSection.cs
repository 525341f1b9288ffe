// Stand-in for the host's road data model: a lane section, i.e. the lane layout of a stretch of road;
// sections follow each other along the road in the order of their handler.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LaneSection : LaneDataObject
    {
        private string name = "Lane Section";
        private double length;
        private double leftBorderWidth;
        private double rightBorderWidth;
        private double offsetReferenceLine;
        private int preferredDirectLaneIndex = -1;
        private int preferredOncomingLaneIndex = 1;
        private double transitionLength;

        public LaneSection() : this(100.0)
        {
        }

        /// <summary>
        /// A new section has a center lane, one lane on the left (index 1) and one on the right (index -1).
        /// </summary>
        public LaneSection(double length)
        {
            this.length = length;
            CenterLane = new CenterLane(this);
            Lanes = new LaneHandler(this);
            Lanes.Insert(1, new Lane());
            Lanes.Insert(-1, new Lane());
        }

        public LaneSectionHandler Handler { get; internal set; }

        public RoadNetworkElement Owner
        {
            get { return Handler?.Owner; }
        }

        public int Index
        {
            get { return Handler == null ? -1 : Handler.IndexOf(this); }
        }

        public LaneSection Next
        {
            get
            {
                int index = Index;
                return index < 0 || index + 1 >= Handler.Count ? null : Handler[index + 1];
            }
        }

        public LaneSection Previous
        {
            get
            {
                int index = Index;
                return index <= 0 ? null : Handler[index - 1];
            }
        }

        /// <summary>
        /// The start of the section along the road: the sum of the lengths of the sections before it.
        /// </summary>
        public double S
        {
            get
            {
                double s = 0;
                for (LaneSection previous = Previous; previous != null; previous = previous.Previous)
                {
                    s += previous.Length;
                }

                return s;
            }
        }

        public ICenterLane CenterLane { get; }

        public LaneHandler Lanes { get; }

        public string Name
        {
            get { return name; }
            set { Set(ref name, value, !string.IsNullOrEmpty(value)); }
        }

        /// <summary>
        /// A length that is not greater than zero is refused.
        /// </summary>
        public double Length
        {
            get { return length; }
            set { Set(ref length, value, value > 0); }
        }

        /// <summary>
        /// A negative width is refused.
        /// </summary>
        public double LeftBorderWidth
        {
            get { return leftBorderWidth; }
            set { Set(ref leftBorderWidth, value, value >= 0); }
        }

        /// <summary>
        /// A negative width is refused.
        /// </summary>
        public double RightBorderWidth
        {
            get { return rightBorderWidth; }
            set { Set(ref rightBorderWidth, value, value >= 0); }
        }

        /// <summary>
        /// The lateral position of the center lane's middle relative to the reference line.
        /// </summary>
        public double OffsetReferenceLine
        {
            get { return offsetReferenceLine; }
            set { Set(ref offsetReferenceLine, value); }
        }

        /// <summary>
        /// The lane index of a lane of this section (0 for the center lane); any other index is refused.
        /// </summary>
        public int PreferredDirectLaneIndex
        {
            get { return preferredDirectLaneIndex; }
            set { Set(ref preferredDirectLaneIndex, value, GetLane(value) != null); }
        }

        /// <summary>
        /// The lane index of a lane of this section (0 for the center lane); any other index is refused.
        /// </summary>
        public int PreferredOncomingLaneIndex
        {
            get { return preferredOncomingLaneIndex; }
            set { Set(ref preferredOncomingLaneIndex, value, GetLane(value) != null); }
        }

        /// <summary>
        /// The length over which the layout changes into the next section's; it lies between zero and
        /// the section's length, other values are refused.
        /// </summary>
        public double TransitionLength
        {
            get { return transitionLength; }
            set { Set(ref transitionLength, value, value >= 0 && value <= length); }
        }

        public int LeftMostLaneIndex
        {
            get { return Lanes.NrOfLeftLanes; }
        }

        public int RightMostLaneIndex
        {
            get { return -Lanes.NrOfRightLanes; }
        }

        /// <summary>
        /// The lane with the index: 0 is the center lane, positive indices are left lanes, negative
        /// ones right lanes; null where there is no such lane.
        /// </summary>
        public IBasicLane GetLane(int laneIndex)
        {
            return laneIndex == 0 ? CenterLane : Lanes.GetLane(laneIndex);
        }

        /// <summary>
        /// The distance from the reference line to the left border of the lane with the index (0 up
        /// to LeftMostLaneIndex). With centered lines half of the border line's width lies outside.
        /// </summary>
        public double LeftWidth(int laneIndex, LineInterpretationTypes lineInterpretation)
        {
            double width = offsetReferenceLine + CenterLane.Width / 2;
            ILineProperty border = CenterLane.LeftLine;
            for (int i = 1; i <= laneIndex && i <= Lanes.NrOfLeftLanes; i++)
            {
                Lane lane = Lanes.GetLane(i);
                width += lane.Width;
                border = lane.OuterLine;
            }

            if (lineInterpretation == LineInterpretationTypes.Centered)
            {
                width += border.WidthOfLine / 2;
            }

            return width;
        }

        /// <summary>
        /// The distance from the reference line to the right border of the lane with the index (0
        /// down to RightMostLaneIndex), counted positive.
        /// </summary>
        public double RightWidth(int laneIndex, LineInterpretationTypes lineInterpretation)
        {
            double width = CenterLane.Width / 2 - offsetReferenceLine;
            ILineProperty border = CenterLane.RightLine;
            for (int i = -1; i >= laneIndex && i >= -Lanes.NrOfRightLanes; i--)
            {
                Lane lane = Lanes.GetLane(i);
                width += lane.Width;
                border = lane.OuterLine;
            }

            if (lineInterpretation == LineInterpretationTypes.Centered)
            {
                width += border.WidthOfLine / 2;
            }

            return width;
        }

        /// <summary>
        /// The width of the road in this section: all lanes, the outermost lines where they lie
        /// outside (centered lines) and the borders on both sides.
        /// </summary>
        public double Width(LineInterpretationTypes lineInterpretation)
        {
            return LeftWidth(LeftMostLaneIndex, lineInterpretation) + RightWidth(RightMostLaneIndex, lineInterpretation)
                + leftBorderWidth + rightBorderWidth;
        }

        /// <summary>
        /// Adds or removes outermost lanes until the section has the given numbers of left and right lanes.
        /// </summary>
        public void SetLaneCounts(int left, int right)
        {
            while (Lanes.NrOfLeftLanes < left)
            {
                Lanes.Insert(Lanes.NrOfLeftLanes + 1, new Lane());
            }

            while (Lanes.NrOfLeftLanes > left)
            {
                Lanes.Remove(Lanes.NrOfLeftLanes);
            }

            while (Lanes.NrOfRightLanes < right)
            {
                Lanes.Insert(-Lanes.NrOfRightLanes - 1, new Lane());
            }

            while (Lanes.NrOfRightLanes > right)
            {
                Lanes.Remove(-Lanes.NrOfRightLanes);
            }
        }

        internal void RemoveAllLaneLinks()
        {
            CenterLane.RemoveAllLaneLinks(true);
            foreach (Lane lane in Lanes)
            {
                lane.RemoveAllLaneLinks(true);
            }
        }
    }
}
