// Stand-in for the host's road data model: a sinusoidal height map, a row of sine-shaped bumps of the
// given Height, each ProfileLength long, Distance apart, laid along the map's Length.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class HeightSineMap<T> : Map<T> where T : MapPoint, new()
    {
        private double height = 0.05;
        private double profileLength = 1.0;
        private double distance = 1.0;
        private int profileCount = 1;

        public HeightSineMap()
        {
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Length) && profileCount > MaxProfileCount)
                {
                    ProfileCount = MaxProfileCount;
                }
            };
        }

        public override MapTypes Type
        {
            get { return MapTypes.HeightSineMap; }
        }

        public double Height
        {
            get { return height; }
            set { Set(ref height, value); }
        }

        /// <summary>
        /// Length of one profile; a value that is not positive is not taken, and fewer profiles are
        /// kept where no longer all fit.
        /// </summary>
        public double ProfileLength
        {
            get { return profileLength; }
            set
            {
                if (value > 0.0 && Set(ref profileLength, value) && profileCount > MaxProfileCount)
                {
                    ProfileCount = MaxProfileCount;
                }
            }
        }

        /// <summary>
        /// Gap between two profiles; a negative value is not taken.
        /// </summary>
        public double Distance
        {
            get { return distance; }
            set
            {
                if (value >= 0.0 && Set(ref distance, value) && profileCount > MaxProfileCount)
                {
                    ProfileCount = MaxProfileCount;
                }
            }
        }

        /// <summary>
        /// How many profiles fit into the map's Length.
        /// </summary>
        public int MaxProfileCount
        {
            get { return Math.Max(0, (int)Math.Floor((Length + distance) / (profileLength + distance) + 1e-9)); }
        }

        /// <summary>
        /// Number of profiles; a value below 0 or above MaxProfileCount is not taken.
        /// </summary>
        public int ProfileCount
        {
            get { return profileCount; }
            set
            {
                if (value >= 0 && value <= MaxProfileCount)
                {
                    Set(ref profileCount, value);
                }
            }
        }
    }
}
