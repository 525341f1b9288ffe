// Stand-in for the host's road data model: a segment whose curvature is set by a radius (positive turns left).
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class CircleBasedSegment : Segment
    {
        private double radius;

        protected CircleBasedSegment(double length, double radius) : base(length)
        {
            this.radius = radius;
        }

        /// <summary>
        /// A radius of (nearly) zero is not taken.
        /// </summary>
        public double Radius
        {
            get
            {
                return radius;
            }
            set
            {
                if (!(Math.Abs(value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue) || double.IsInfinity(value))
                {
                    return;
                }
                if (Set(ref radius, value))
                {
                    OnRadiusChanged();
                    GeometryChanged();
                }
            }
        }

        protected virtual void OnRadiusChanged()
        {
        }
    }
}
