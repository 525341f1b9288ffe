using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base automation class for environment object automations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class EnvironmentObjectAutomation : AliasElement, IEnvironmentObjectInternal, IBaseAliasElementInternal
    {
        #region members

        /// <summary>
        /// the automation handler for the traffic object type(s)
        /// </summary>
        private ActiveTrafficObjectTypeAutomation activeTrafficObjectTypeAutomation;
        #endregion

        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="value"></param>
        public EnvironmentObjectAutomation(EnvironmentObject value) : base(value)
        {
            if (value == null)
            {
                // The base constructor receives value before this check, so the null may fail
                // there first.
                throw new ArgumentNullException("EnvironmentObject");
            }

            this.EncapsulatedObject = value;
            this.activeTrafficObjectTypeAutomation = new ActiveTrafficObjectTypeAutomation(value);
        }

        #endregion

        #region ci overrides

        /// <summary>
        /// properties
        /// </summary>
        protected EnvironmentObject EncapsulatedObject { get; private set; }

        /// <summary>
        /// disable the core object, so it can be destroyed by the GC
        /// </summary>
        protected override void DisableElement()
        {
            // The traffic object type wrapper is invalidated before the core object is released,
            // so a script holding it cannot reach freed data.
            this.activeTrafficObjectTypeAutomation.IsValid = false;
            this.EncapsulatedObject = null;
            base.DisableElement();
        }
        #endregion

        #region GUI Properties

        /// <summary>
        /// the name of the element
        /// </summary>
        [DataPropertyName("Name")]
        public string Name
        {
            get
            {
                return this.EncapsulatedObject.Name;
            }

            set
            {
                this.EncapsulatedObject.Name = value;
            }
        }

        /// <summary>
        /// description text
        /// </summary>
        [DataPropertyName("Description")]
        public string Description
        {
            get
            {
                return this.EncapsulatedObject.Description;
            }
            set
            {
                this.EncapsulatedObject.Description = value;
            }
        }

        /// <summary>
        /// returns or sets the ID of the object
        /// </summary>
        [DataPropertyName("ID")]
        public int ObjectID
        {
            get
            {
                return this.EncapsulatedObject.ID;
            }
            set
            {
                this.EncapsulatedObject.ID = value;
            }
        }

        /// <summary>
        /// the parent ID of the object
        /// </summary>
        public int ParentID
        {
            get
            {
                // A missing parent is reported as -1, so scripts never see a nullable value.
                if (this.EncapsulatedObject.ParentID.HasValue)
                {
                    return this.EncapsulatedObject.ParentID.GetValueOrDefault();
                }
                return -1;
            }
            set
            {
                int? parentid = value;

                // -1 is the only value mapped to null; other negative numbers go to the core
                // object unchanged and may be rejected by the read-back check.
                if (value == -1) // indicator for no parent
                {
                    parentid = null;
                }

                this.EncapsulatedObject.ParentID = parentid;

                // Nullable comparison: null equals null, so clearing the parent passes the check
                // only if the core object keeps it null.
                if (this.EncapsulatedObject.ParentID != parentid)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// returns the automation handler for the assigned traffic object 
        /// </summary>
        [DataPropertyName("TrafficObjectPath")]
        public IActiveTrafficObjectTypeInternal TrafficObjectType
        {
            get
            {
                return this.activeTrafficObjectTypeAutomation;
            }
        }

        /// <summary>
        /// Returns or sets the traffic object stream ID of the data element
        /// </summary>
        [DataPropertyName("StreamId")]
        public int StreamID
        {
            get
            {
                return this.EncapsulatedObject.StreamId;
            }
            set
            {
                // The stream ID may be set only for dynamic traffic objects; otherwise a plain
                // Exception is thrown, not an argument exception.
                if (this.EncapsulatedObject.TrafficObject.Dynamic)
                {
                    this.EncapsulatedObject.StreamId = value;

                    if (this.EncapsulatedObject.StreamId != value)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    throw new Exception("Traffic object is not dynamic. No need for a stream id.");
                }
            }
        }
        #endregion
    }
}
