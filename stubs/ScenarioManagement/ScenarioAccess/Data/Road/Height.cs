// Stand-in for the host's road data model: a point of a road's height profile.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Height : ProfilePoint
    {
        private double transitionLength;

        public double H { get; set; }

        /// <summary>
        /// The slope of the transition to H in percent; SlopeAngle is the same slope in degrees.
        /// </summary>
        public double SlopeGradient { get; set; }

        /// <summary>
        /// The slope of the transition to H in degrees: SlopeGradient is 100 · tan(SlopeAngle).
        /// </summary>
        public double SlopeAngle
        {
            get { return Pose.ToDegrees(Math.Atan(SlopeGradient / 100.0)); }
            set { SlopeGradient = 100.0 * Math.Tan(Pose.ToRadians(value)); }
        }

        /// <summary>
        /// Length of the transition around this point; it cannot be negative, so a negative value is
        /// stored as 0.
        /// </summary>
        public double TransitionLength
        {
            get { return transitionLength; }
            set { transitionLength = value < 0.0 ? 0.0 : value; }
        }

        /// <summary>
        /// The transition length that is actually used: the transition cannot reach past the
        /// neighbouring points of the profile this point belongs to.
        /// </summary>
        public double ActualTransitionLength
        {
            get
            {
                double length = TransitionLength;
                HeightHandler handler = Owner as HeightHandler;
                if (handler != null)
                {
                    int index = handler.IndexOf(this);
                    if (index > 0)
                    {
                        length = Math.Min(length, S - handler[index - 1].S);
                    }
                    if (index >= 0 && index < handler.Count - 1)
                    {
                        length = Math.Min(length, handler[index + 1].S - S);
                    }
                }
                return length;
            }
        }
    }
}
