/*
 * Exposes the parameters of a sinusoidal height map to scripts, for surfaces and height data alike
 * through the map point type T. Every property goes through HeightSineMap, which views the base
 * wrapper's map as a HeightSineMap<T>. Setters validate before writing, so a rejected value leaves
 * the map untouched. The Length property maps to the data's ProfileLength, and ProfileLength maps
 * to the data's Length, matching their DataPropertyName attributes.
 */
using System;
using System.Runtime.InteropServices;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

    /// <summary>
    /// Manages access to elements of the class ASAM::Surface::Sinusoidal or ASAM::HeightData::Sinusoidal.
    /// </summary>
    [ComVisible(false)]
    public abstract class SinusoidalMapAutomation<T> : BaseMapAutomation<T>, ISinusoidalMapInternal where T : Data.MapPoint, new()
    {
        public SinusoidalMapAutomation(Data.HeightSineMap<T> map) : base(map)
        {
        }

        /// <summary>
        /// Cast with as on every access, so it is null if the wrapped map is not a
        /// HeightSineMap&lt;T&gt;, and every property then throws NullReferenceException.
        /// </summary>
        protected Data.HeightSineMap<T> HeightSineMap
        {
            get
            {
                return EncapsulatedObject as Data.HeightSineMap<T>;
            }
        }

        [DataPropertyName("Distance")]
        public double Distance
        {
            get
            {
                return HeightSineMap.Distance;
            }

            set
            {
                // Negative distances are rejected; zero is accepted.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                HeightSineMap.Distance = value;
            }
        }

        [DataPropertyName("Height")]
        public double Height
        {
            get
            {
                return HeightSineMap.Height;
            }

            set
            {
                // No range check here, so negative heights pass through.
                HeightSineMap.Height = value;
            }
        }

        [DataPropertyName("ProfileLength")]
        public double Length
        {
            get
            {
                return HeightSineMap.ProfileLength;
            }

            set
            {
                // Values below the general minimal double value are rejected; the same bound
                // guards ProfileLength and Width.
                if (value < DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                HeightSineMap.ProfileLength = value;
            }
        }

        public int MaxProfileCount
        {
            get
            {
                return HeightSineMap.MaxProfileCount;
            }
        }

        [DataPropertyName("ProfileCount")]
        public int ProfileCount
        {
            get
            {
                return HeightSineMap.ProfileCount;
            }

            set
            {
                // The range is inclusive. With MaxProfileCount at 10, the values 0 and 10 are
                // accepted, while -1 and 11 throw.
                if (value < 0 || value > MaxProfileCount)
                {
                    throw new ArgumentOutOfRangeException();
                }
                HeightSineMap.ProfileCount = value;
            }
        }

        [DataPropertyName("Length")]
        public double ProfileLength
        {
            get
            {
                return HeightSineMap.Length;
            }

            set
            {
                if (value < DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                HeightSineMap.Length = value;
            }
        }

        /// <summary>
        /// Virtual so that derived maps can report a different height-based surface type.
        /// </summary>
        public virtual HeightBasedSurfaceTypes Type
        {
            get
            {
                return HeightBasedSurfaceTypes.SinusHeight;
            }
        }

        [DataPropertyName("Width")]
        public double Width
        {
            get
            {
                return HeightSineMap.Width;
            }

            set
            {

                if (value < DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
                HeightSineMap.Width = value;
            }
        }
    }
}
