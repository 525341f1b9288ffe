// Stand-in for the host's road data model: a trapezoidal height map, bumps with flanks rising at Angle
// (degrees) towards the plateau at Height.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class TrapezoidHeightMap<T> : HeightSineMap<T> where T : MapPoint, new()
    {
        private double angle = 45.0;

        public override MapTypes Type
        {
            get { return MapTypes.TrapezoidHeightMap; }
        }

        /// <summary>
        /// Slope of the flanks in degrees, from -90 to 90.
        /// </summary>
        public double Angle
        {
            get { return angle; }
            set
            {
                if (Math.Abs(value) <= 90.0)
                {
                    Set(ref angle, value);
                }
            }
        }

        /// <summary>
        /// The height the flanks reach within half a profile: Height where they are steep enough,
        /// else what the slope gives over half the profile length.
        /// </summary>
        public double HeightReached
        {
            get
            {
                double slope = Math.Abs(angle) >= 90.0 ? double.PositiveInfinity : Math.Tan(Math.Abs(angle) * Math.PI / 180.0);
                double reachable = slope * ProfileLength / 2.0;
                return Math.Sign(Height) * Math.Min(Math.Abs(Height), reachable);
            }
        }
    }
}
