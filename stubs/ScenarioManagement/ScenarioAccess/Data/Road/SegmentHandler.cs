// Stand-in for the host's road data model: a road's segments in order; each segment starts where the one before it ends.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class SegmentHandler : ObservableCollection<Segment>
    {
        private bool recalculating;

        public SegmentHandler()
        {
            StartParameter = new SplineVector();
            StartParameter.PropertyChanged += (sender, e) => Recalculate();
        }

        /// <summary>
        /// The road's start: position and tangent angle (degrees) where the first segment begins.
        /// </summary>
        public SplineVector StartParameter { get; }

        /// <summary>
        /// Raised after the segments were placed anew.
        /// </summary>
        public event EventHandler GeometryChanged;

        public double Length
        {
            get { return this.Sum(segment => segment.Length); }
        }

        /// <summary>
        /// Removes the segment at the index and returns it; null where the index is out of range or
        /// the segment is the last one left.
        /// </summary>
        public Segment Remove(int index)
        {
            if (index < 0 || index >= Count || Count == 1)
            {
                return null;
            }
            Segment segment = this[index];
            RemoveAt(index);
            return segment;
        }

        /// <summary>
        /// Replaces the segment at the index by a new one of the given type that keeps the name and
        /// covers the same course as far as the type allows.
        /// </summary>
        public void ChangeType(int index, SegmentTypes type)
        {
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            Segment old = this[index];
            if (old.Type == type)
            {
                return;
            }
            Segment segment = Create(type);
            segment.Name = old.Name;
            if (segment is Spline spline)
            {
                spline.SetRelativeEnd(old.StartPose.ToLocal(old.EndPose));
            }
            else
            {
                segment.Length = old.Length;
            }
            if (segment is CircleBasedSegment circleBased && old is CircleBasedSegment oldCircleBased)
            {
                circleBased.Radius = oldCircleBased.Radius;
            }
            this[index] = segment;
        }

        public static Segment Create(SegmentTypes type)
        {
            switch (type)
            {
                case SegmentTypes.Straight:
                    return new Straight();
                case SegmentTypes.Circular:
                    return new Circular();
                case SegmentTypes.Clothoid:
                case SegmentTypes.GeneralSpiral:
                    return new Clothoid();
                case SegmentTypes.Spline:
                    return new Spline();
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// Places every segment at the end of the one before it, the first at the start parameter.
        /// </summary>
        public void Recalculate()
        {
            if (recalculating)
            {
                return;
            }
            recalculating = true;
            try
            {
                Pose pose = Pose.FromVector(StartParameter);
                double curvature = 0.0;
                double s = 0.0;
                foreach (Segment segment in this)
                {
                    segment.Place(pose, curvature, s);
                    pose = segment.EndPose;
                    curvature = segment.CurvatureAt(segment.Length);
                    s += segment.Length;
                }
            }
            finally
            {
                recalculating = false;
            }
            GeometryChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void SetStart(Pose start)
        {
            StartParameter.Assign(start);
            Recalculate();
        }

        internal Pose StartPose
        {
            get { return Pose.FromVector(StartParameter); }
        }

        internal Pose EndPose
        {
            get { return this[Count - 1].EndPose; }
        }

        /// <summary>
        /// The segment index and the distance into that segment for a road position s.
        /// </summary>
        internal void Locate(double s, out int index, out double t)
        {
            double start = 0.0;
            for (int i = 0; i < Count; i++)
            {
                double length = this[i].Length;
                if (s < start + length || i == Count - 1)
                {
                    index = i;
                    t = Math.Max(0.0, Math.Min(length, s - start));
                    return;
                }
                start += length;
            }
            index = 0;
            t = 0.0;
        }

        internal Pose PoseAt(double s)
        {
            Locate(s, out int index, out double t);
            return this[index].PoseAt(t);
        }

        /// <summary>
        /// Cuts the segments at s: the part before stays here, the part after is removed and
        /// returned in order. A segment that s falls into is split in two.
        /// </summary>
        internal List<Segment> CutAt(double s)
        {
            double tolerance = DefaultValue.Instance.GeneralSettings.MinimalDoubleValue;
            Locate(s, out int index, out double t);
            List<Segment> tail = new List<Segment>();
            int firstMoved;
            if (t <= tolerance)
            {
                firstMoved = index;
            }
            else if (t >= this[index].Length - tolerance)
            {
                firstMoved = index + 1;
            }
            else
            {
                Segment[] parts = this[index].SplitAt(t);
                this[index] = parts[0];
                tail.Add(parts[1]);
                firstMoved = index + 1;
            }
            List<Segment> moved = this.Skip(firstMoved).ToList();
            for (int i = Count - 1; i >= firstMoved; i--)
            {
                RemoveAt(i);
            }
            tail.AddRange(moved);
            return tail;
        }

        /// <summary>
        /// Removes the course before s; the rest keeps its place because the start moves to s.
        /// </summary>
        internal void CutBefore(double s)
        {
            double tolerance = DefaultValue.Instance.GeneralSettings.MinimalDoubleValue;
            Pose start = PoseAt(s);
            Locate(s, out int index, out double t);
            Segment replacement = null;
            if (t >= this[index].Length - tolerance)
            {
                index++;
            }
            else if (t > tolerance)
            {
                replacement = this[index].SplitAt(t)[1];
            }
            for (int i = 0; i < index; i++)
            {
                RemoveAt(0);
            }
            if (replacement != null)
            {
                this[0] = replacement;
            }
            SetStart(start);
        }

        /// <summary>
        /// Takes the given segments at the end, in order.
        /// </summary>
        internal void Append(IEnumerable<Segment> segments)
        {
            foreach (Segment segment in segments)
            {
                Add(segment);
            }
        }

        protected override void InsertItem(int index, Segment item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            item.Handler = this;
            base.InsertItem(index, item);
            Recalculate();
        }

        protected override void SetItem(int index, Segment item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            Segment old = this[index];
            item.Handler = this;
            base.SetItem(index, item);
            if (old != item)
            {
                old.Handler = null;
            }
            Recalculate();
        }

        /// <summary>
        /// A road keeps at least one segment.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (Count <= 1)
            {
                throw new InvalidOperationException("A road keeps at least one segment.");
            }
            Segment old = this[index];
            base.RemoveItem(index);
            old.Handler = null;
            Recalculate();
        }
    }
}
