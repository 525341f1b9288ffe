// Stand-in for the host's road data model: a circular arc segment.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Circular : CircleBasedSegment
    {
        public Circular() : base(100.0, 200.0)
        {
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Length))
                {
                    OnPropertyChanged(nameof(Angle));
                }
            };
        }

        public override SegmentTypes Type
        {
            get { return SegmentTypes.Circular; }
        }

        /// <summary>
        /// The arc's opening angle in degrees; setting it changes the length and keeps the radius.
        /// </summary>
        public double Angle
        {
            get
            {
                return Pose.ToDegrees(Length / Math.Abs(Radius));
            }
            set
            {
                if (!(value > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) || double.IsInfinity(value))
                {
                    return;
                }
                Length = Pose.ToRadians(value) * Math.Abs(Radius);
            }
        }

        protected override void OnRadiusChanged()
        {
            OnPropertyChanged(nameof(Angle));
        }

        internal override Pose PoseAt(double t)
        {
            Pose start = StartPose;
            double heading = start.Heading + t / Radius;
            return new Pose(
                start.X + Radius * (Math.Sin(heading) - Math.Sin(start.Heading)),
                start.Y - Radius * (Math.Cos(heading) - Math.Cos(start.Heading)),
                heading);
        }

        internal override double CurvatureAt(double t)
        {
            return 1.0 / Radius;
        }

        internal override Segment[] SplitAt(double t)
        {
            return new Segment[]
            {
                new Circular { Name = Name, Radius = Radius, Length = t },
                new Circular { Name = Name, Radius = Radius, Length = Length - t }
            };
        }
    }
}
