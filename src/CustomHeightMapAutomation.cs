using System;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for custom height map automations
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CustomHeightMapAutomation<T> : BaseMapAutomation<T>, ICustomHeightMapInternal where T : MapPoint, new()
    {
        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="map"></param>
        public CustomHeightMapAutomation(HeightMap<T> map) : base(map)
        {
        }
        #endregion

        #region properties

        /// <summary>
        /// the encapsulated object
        /// </summary>
        protected HeightMap<T> CustomHeightMap
        {
            get
            {
                return this.EncapsulatedObject as HeightMap<T>;
            }
        }

        #endregion

        #region Automation

        /// <summary>
        /// returns the table of the height map
        /// </summary>
        public abstract ITableInternal Table { get; }

        /// <summary>
        /// returns the length of the height map
        /// </summary>
        public double Length
        {
            get
            {
                // Read-only here, unlike the friction map, which offers a checked setter.
                return this.CustomHeightMap.Length;
            }
        }

        /// <summary>
        /// returns or sets the height texture type of the height map
        /// </summary>
        public HeightTextureTypeInternal Texture
        {
            get
            {
                // The getter always reports eNONE and the setter always throws, whatever the map
                // holds.
                return HeightTextureTypeInternal.eNONE;
            }
            set
            {
                throw new NotSupportedException("No longer supported");
            }
        }

        /// <summary>
        /// returns the type of the custom map
        /// </summary>
        public HeightBasedSurfaceTypes Type
        {
            get
            {
                return HeightBasedSurfaceTypes.eCUSTOMHEIGHTMAP;
            }
        }
        #region GUI Properties

        /// <summary>
        /// returns the width of the height map
        /// </summary>
        public double Width
        {
            get
            {
                return this.CustomHeightMap.Width;
            }
        }

        #endregion

        #endregion
    }
}
