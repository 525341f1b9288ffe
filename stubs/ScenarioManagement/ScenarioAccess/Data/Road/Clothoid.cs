// Stand-in for the host's road data model: a clothoid, whose curvature changes linearly from the end curvature of the segment before it to 1/Radius (or to 0 where IsInfinite).
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Clothoid : CircleBasedSegment
    {
        private bool isInfinite;

        public Clothoid() : base(100.0, 200.0)
        {
        }

        public override SegmentTypes Type
        {
            get { return SegmentTypes.Clothoid; }
        }

        /// <summary>
        /// True where the clothoid ends with an infinite radius (a straight course).
        /// </summary>
        public bool IsInfinite
        {
            get
            {
                return isInfinite;
            }
            set
            {
                if (Set(ref isInfinite, value))
                {
                    GeometryChanged();
                }
            }
        }

        private double EndCurvature
        {
            get { return isInfinite ? 0.0 : 1.0 / Radius; }
        }

        internal override double CurvatureAt(double t)
        {
            return StartCurvature + (EndCurvature - StartCurvature) * t / Length;
        }

        private double HeadingAt(double t)
        {
            return StartPose.Heading + StartCurvature * t + (EndCurvature - StartCurvature) * t * t / (2.0 * Length);
        }

        /// <summary>
        /// Integrates the heading with Simpson's rule.
        /// </summary>
        internal override Pose PoseAt(double t)
        {
            int steps = Math.Max(16, 2 * (int)Math.Ceiling(t / 1.0));
            double h = t / steps;
            double sumX = 0.0;
            double sumY = 0.0;
            for (int i = 0; i <= steps; i++)
            {
                double weight = (i == 0 || i == steps) ? 1.0 : (i % 2 == 1 ? 4.0 : 2.0);
                double heading = HeadingAt(i * h);
                sumX += weight * Math.Cos(heading);
                sumY += weight * Math.Sin(heading);
            }
            return new Pose(StartPose.X + sumX * h / 3.0, StartPose.Y + sumY * h / 3.0, HeadingAt(t));
        }

        internal override Segment[] SplitAt(double t)
        {
            Clothoid first = new Clothoid { Name = Name, Length = t };
            double curvature = CurvatureAt(t);
            if (Math.Abs(curvature) < 1e-12)
            {
                first.IsInfinite = true;
            }
            else
            {
                first.Radius = 1.0 / curvature;
            }
            Clothoid second = new Clothoid { Name = Name, Radius = Radius, IsInfinite = IsInfinite, Length = Length - t };
            return new Segment[] { first, second };
        }
    }
}
