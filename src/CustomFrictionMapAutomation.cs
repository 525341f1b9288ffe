/*
 * Exposes a friction map to automation clients by wrapping a FrictionMap<T> held by the base map
 * automation, converting its data-layer enums to automation enums and back. Length and Width
 * setters write to the data object first and then read the value back, so any value the data
 * object changes or refuses shows up as an ArgumentOutOfRangeException for the caller. Subclasses
 * supply the Table that edits the map's values.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for custom friction maps
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CustomFrictionMapAutomation<T> : BaseMapAutomation<T>, ICustomFrictionMapInternal, IBaseAliasElementInternal where T : MapPoint, new()
    {
        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="map"></param>
        public CustomFrictionMapAutomation(FrictionMap<T> map) : base(map)
        {
        }

        #endregion

        #region properties

        /// <summary>
        /// the encapsulated object
        /// </summary>
        protected FrictionMap<T> CustomFrictionMap
        {
            get
            {
                // The `as` cast gives null rather than throwing when the wrapped object is not a
                // FrictionMap<T>, so members built on this property fail only when they use it.
                return this.EncapsulatedObject as FrictionMap<T>;
            }
        }

        #endregion

        #region Automation

        /// <summary>
        /// returns the table of the friction map
        /// </summary>
        public abstract ITableInternal Table { get; }

        /// <summary>
        /// returns the table type of the friction map
        /// </summary>
        public CustomFrictionMapTypeInternal CustomMapType
        {
            get
            {
                // A direct numeric cast, so it works only while the data-layer FrictionMapType
                // values and CustomFrictionMapTypeInternal share the same underlying numbers.
                return (CustomFrictionMapTypeInternal)this.CustomFrictionMap.FrictionMapTableType;
            }
        }

        /// <summary>
        /// returns or sets the length of the friction map
        /// </summary>
        [DataPropertyName("Length")]
        public double Length
        {
            get
            {
                return this.CustomFrictionMap.Length;
            }
            set
            {
                // The value is stored before it is checked, so when the check below throws, the
                // map keeps whatever value the data object accepted rather than the old one.
                this.CustomFrictionMap.Length = value;

                // throw invalid, when the value is not inside bounds 
                if (System.Math.Abs(this.CustomFrictionMap.Length - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// upper Texture surfaces of friction map
        /// </summary>
        public FrictionTextureTypeInternal Texture
        {
            get
            {
                // Asphalt, grass and ice map one to one; every other data-layer texture, None
                // included, is reported as eNONE.
                switch (this.CustomFrictionMap.FrictionMapTextureType)
                {
                    case FrictionMapTextureType.Asphalt:
                        return FrictionTextureTypeInternal.eASPHALT;
                    case FrictionMapTextureType.Grass:
                        return FrictionTextureTypeInternal.eGRASS;
                    case FrictionMapTextureType.Ice:
                        return FrictionTextureTypeInternal.eICE;
                    default:
                        return FrictionTextureTypeInternal.eNONE;
                }
            }

            set
            {
                switch (value)
                {
                    case FrictionTextureTypeInternal.eASPHALT:
                        this.CustomFrictionMap.FrictionMapTextureType = FrictionMapTextureType.Asphalt;
                        break;
                    case FrictionTextureTypeInternal.eGRASS:
                        this.CustomFrictionMap.FrictionMapTextureType = FrictionMapTextureType.Grass;
                        break;
                    case FrictionTextureTypeInternal.eICE:
                        this.CustomFrictionMap.FrictionMapTextureType = FrictionMapTextureType.Ice;
                        break;
                    case FrictionTextureTypeInternal.eNONE:
                        this.CustomFrictionMap.FrictionMapTextureType = FrictionMapTextureType.None;
                        break;
                    // Only the four named automation values are accepted, so a value cast from an
                    // undefined integer throws here and the data object is left unchanged.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// returns the type of the custom map
        /// </summary>
        public FrictionBasedSurfaceTypes Type
        {
            get
            {
                // Fixed for every instance, so callers can tell friction surfaces from other
                // surface kinds without checking the runtime class.
                return FrictionBasedSurfaceTypes.eCUSTOMFRICTIONMAP;
            }
        }
        #region GUI Properties

        /// <summary>
        /// returns or sets the width of the friction map
        /// </summary>
        [DataPropertyName("Width")]
        public double Width
        {
            get
            {
                return this.CustomFrictionMap.Width;
            }
            set
            {
                // As with Length, the width is written first and read back; any difference above
                // the tolerance throws, and the stored width stays as the data object set it.
                this.CustomFrictionMap.Width = value;
                // throw invalid, when the value is not inside bounds 
                if (System.Math.Abs(this.CustomFrictionMap.Width - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        #endregion GUI Properties
        #endregion
    }
}
