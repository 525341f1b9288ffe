// Stand-in for the host's road data model: one geometry element of a road's reference line.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class Segment : AppendableItem
    {
        private string name;
        private double length;
        private double startS;

        protected Segment(double length)
        {
            this.length = length;
            AbsoluteStartPosition = new SplineVector();
            AbsoluteEndPosition = new SplineVector();
        }

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        public abstract SegmentTypes Type { get; }

        public SegmentHandler Handler { get; internal set; }

        /// <summary>
        /// One-based position of the segment in its road.
        /// </summary>
        public int Index
        {
            get { return Handler == null ? 0 : Handler.IndexOf(this) + 1; }
        }

        /// <summary>
        /// Distance along the road at which the segment starts.
        /// </summary>
        public double S
        {
            get { return startS; }
        }

        public SplineVector AbsoluteStartPosition { get; }

        public SplineVector AbsoluteEndPosition { get; }

        /// <summary>
        /// A segment is consistent while its length is positive and its geometry is finite.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                return Length > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue
                    && double.IsFinite(AbsoluteEndPosition.X) && double.IsFinite(AbsoluteEndPosition.Y);
            }
        }

        /// <summary>
        /// A length that is not positive is not taken.
        /// </summary>
        public override double Length
        {
            get
            {
                return length;
            }
            set
            {
                if (!(value > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) || double.IsInfinity(value))
                {
                    return;
                }
                if (Set(ref length, value))
                {
                    GeometryChanged();
                }
            }
        }

        internal Pose StartPose { get; private set; }

        internal double StartCurvature { get; private set; }

        /// <summary>
        /// The world pose at distance t from the segment's start.
        /// </summary>
        internal abstract Pose PoseAt(double t);

        internal abstract double CurvatureAt(double t);

        /// <summary>
        /// Two new segments of this type covering [0, t] and [t, Length].
        /// </summary>
        internal abstract Segment[] SplitAt(double t);

        internal Pose EndPose
        {
            get { return PoseAt(Length); }
        }

        internal void Place(Pose start, double curvature, double s)
        {
            StartPose = start;
            StartCurvature = curvature;
            startS = s;
            AbsoluteStartPosition.Assign(start);
            AbsoluteEndPosition.Assign(EndPose);
        }

        protected void GeometryChanged()
        {
            if (Handler != null)
            {
                Handler.Recalculate();
            }
            else
            {
                Place(StartPose, StartCurvature, startS);
            }
        }

        private protected static Pose Advance(Pose start, double t)
        {
            return new Pose(start.X + Math.Cos(start.Heading) * t, start.Y + Math.Sin(start.Heading) * t, start.Heading);
        }
    }
}
