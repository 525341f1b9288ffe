using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.RoadGenerator.Automation;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines the shared functionality for all the HeightBased TrapezoidalMap Access implementations.
    /// </summary>
    /// <typeparam name="T">An object implementing the IMapPoint and IMapColorElement interface.</typeparam>
    [ComVisible(false)]
    public abstract class TrapezoidalMapAutomation<T> : SinusoidalMapAutomation<T>, ITrapezoidalMapInternal
        where T : MapPoint, new()
    {
        /// <summary>
        /// Constructor of TrapezoidalMapAccess to encapsulate the specified map.
        /// </summary>
        /// <param name="map">A TrapezoidHeightMap object to encapsulate.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The specified map is <b>NULL<b>.
        /// </exception>
        public TrapezoidalMapAutomation(TrapezoidHeightMap<T> map)
            : base(map)
        { }

        /// <summary>
        /// Gets the access element of the encapsulated TrapezoidHeightMap.
        /// </summary>
        protected TrapezoidHeightMap<T> TrapezoidHeightMap
        {
            // Null if the base map is not a TrapezoidHeightMap.
            get { return EncapsulatedObject as TrapezoidHeightMap<T>; }
        }
        #region ITrapezoidalMapInternal Members

        /// <summary>
        /// Gets or sets the angle of the slope of the trapezoidal map.
        /// </summary>
        [DataPropertyNameAttribute()]
        public double Angle
        {
            get { return TrapezoidHeightMap.Angle; }
            set
            {
                // Angles from -90 to 90 degrees inclusive are accepted; 90.5 or -91 throw before
                // the map changes.
                if (Math.Abs(value) > 90.0)
                    throw new ArgumentOutOfRangeException();

                TrapezoidHeightMap.Angle = value;
            }
        }

        /// <summary>
        /// Gets the height the trapezoid map has reached.
        /// </summary>
        public double HeightReached
        {
            // Read-only: the value comes from the map and cannot be set from scripts.
            get { return TrapezoidHeightMap.HeightReached; }
        }

        /// <summary>
        /// Gets the type of this HeightBasedSurface. Read-only.
        /// </summary>
        public override HeightBasedSurfaceTypes Type
        {
            get { return HeightBasedSurfaceTypes.TrapezoidHeightMap; }
        }
        #endregion
    }
}
