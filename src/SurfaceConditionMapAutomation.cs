using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.RoadGenerator.Automation;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ModelDesk.Shared.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines the shared functionality for all the FrictionBased SurfaceCondition Map Access implementations.
    /// </summary>
    /// <typeparam name="T">An object implementing the IMapPoint and IMapColorElement interface.</typeparam>
    [ComVisible(false)]
    public abstract class SurfaceConditionMapAutomation<T> : BaseMapAutomation<T>, ISurfaceConditionMapInternal where T : MapPoint, new()
    {
        /// <summary>
        /// Constructor of SurfaceConditionMapAccess.
        /// </summary>
        /// <param name="map"></param>
        protected SurfaceConditionMapAutomation(TireMap<T> map) :
            base(map)
        { }

        /// <summary>
        /// Gets the access element of the encapsulated TireMap.
        /// </summary>
        protected TireMap<T> TireMap
        {
            // The cast yields null rather than throwing if the base map is not a TireMap, so every
            // accessor below would then fail with a NullReferenceException.
            get { return EncapsulatedObject as TireMap<T>; }
        }

        #region ISurfaceConditionMapInternal Members
        /// <summary>
        /// Gets or sets the length of the flaw map.
        /// </summary>
        [DataPropertyNameAttribute()]
        public double Length
        {
            get { return TireMap.Length; }
            set
            {
                // Values below the general minimal double value are rejected here, before the map
                // is touched, so the stored length keeps its old value on failure.
                if (value < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
                TireMap.Length = value;
            }
        }
        /// <summary>
        /// Gets or sets the tire parameter for the flaw map.
        /// </summary>
        [DataPropertyNameAttribute("Tireparameter")]
        public TireParameterTypesInternal TireParameter
        {
            get { return Enum.Parse<TireParameterTypesInternal>(TireMap.Tireparameter.ToString()); }
            set
            {
                // Each scripting enum value is mapped by name onto the data-layer enum rather than
                // cast, so the two enums may differ in numeric order; an unlisted value throws.
                switch (value)
                {
                    case TireParameterTypesInternal.Winter:
                        TireMap.Tireparameter = SurfaceConditionTypes.Winter;
                        break;
                    case TireParameterTypesInternal.Summer:
                        TireMap.Tireparameter = SurfaceConditionTypes.Summer;
                        break;
                    case TireParameterTypesInternal.Highperformance:
                        TireMap.Tireparameter = SurfaceConditionTypes.Highperformance;
                        break;
                    case TireParameterTypesInternal.Normal:
                        TireMap.Tireparameter = SurfaceConditionTypes.Normal;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// Gets the type of this FrictionBasedSurface. Read-only.
        /// </summary>
        public FrictionBasedSurfaceTypes Type
        {
            get
            {
                // Always SurfaceCondition, whatever the encapsulated map holds.
                return FrictionBasedSurfaceTypes.SurfaceCondition;
            }
        }
        /// <summary>
        /// Gets or sets the width of the flaw map.
        /// </summary>
        [DataPropertyNameAttribute()]
        public double Width
        {
            get { return TireMap.Width; }
            // Unlike Length, width is passed through without a range check.
            set { TireMap.Width = value; }
        }
        #endregion
    }
}
