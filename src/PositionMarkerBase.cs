/*
 * Wraps a PositionMarker so automation clients can read and edit its name, ID and description.
 * Name and Description pass straight through to the marker. The ID setter writes first and then
 * reads the value back, turning any value the marker does not keep into an
 * ArgumentOutOfRangeException. DisableElement drops the marker reference before the base class
 * disables the alias element.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for position marker automations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class PositionMarkerBase : AliasElement, IPositionMarkerInternal, IBaseAliasElementInternal
    {
        #region members

        /// <summary>
        /// the encapsulated object
        /// </summary>
        private PositionMarker encapsulatedObject;
        #endregion

        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="marker"></param>
        public PositionMarkerBase(PositionMarker marker) : base(marker)
        {
            // The base constructor has already received the marker at this point, so this check
            // guards only this class's own reference.
            if (marker == null)
            {
                throw new ArgumentNullException("marker");
            }

            this.encapsulatedObject = marker;
        }
        #endregion

        #region ci overrides
        /// <summary>
        /// dispose the encapsulated object
        /// </summary>
        protected override void DisableElement()
        {
            // Cleared first so this wrapper stops holding the marker; property access after this
            // point has no marker to reach.
            this.encapsulatedObject = null;
            base.DisableElement();
        }
        #endregion

        #region GUI Properties

        /// <summary>
        /// Name of the position marker
        /// </summary>
        [DataPropertyName("Name")]
        public string Name
        {
            get
            {
                return this.encapsulatedObject.Name;
            }
            set
            {
                this.encapsulatedObject.Name = value;
            }
        }

        /// <summary>
        /// ID of the position marker
        /// </summary>
        [DataPropertyName("ID")]
        public int ID
        {
            get
            {
                return this.encapsulatedObject.ID;
            }
            set
            {
                // The ID is assigned before the check, so a rejected ID is seen only by reading it
                // back from the marker.
                this.encapsulatedObject.ID = value;
                // If the marker keeps a different ID than the one asked for, the mismatch is
                // reported to the caller as out of range.
                if (this.encapsulatedObject.ID != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// Description of the position marker
        /// </summary>
        [DataPropertyName("Description")]
        public string Description
        {
            get
            {
                return this.encapsulatedObject.Description;
            }

            set
            {
                this.encapsulatedObject.Description = value;
            }
        }
        #endregion
    }
}
