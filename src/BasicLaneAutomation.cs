using System;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{ 
    /// <summary>
    /// base class for basic lane automations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BasicLaneAutomation : AliasElement, IBasicLaneInternal
    {
        #region members

        /// <summary>
        /// encapsulated data object
        /// </summary>
        private IBasicLane encapsulatedObject;

        /// <summary>
        /// automation interface to the lane links that head to the predecessor
        /// </summary>
        private LaneLinksAutomation predecessorLaneLinks;

        /// <summary>
        /// automation interface to the lane links that head to the successor
        /// </summary>
        private LaneLinksAutomation successorLaneLinks;

        /// <summary>
        /// the V2X properties
        /// </summary>
        private LaneV2XPropertiesAutomation v2X;

        #endregion

        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name = "basicLane">the encapsulated follow trajectory lane</param>
        protected BasicLaneAutomation(IBasicLane basicLane) : base(basicLane)
        {
            // The base constructor has already received basicLane before this check runs, so a
            // null may fail inside the base first.
            if (basicLane == null)
            {
                throw new ArgumentNullException("basicLane");
            }

            this.encapsulatedObject = basicLane;

            // create a automation interface to the lane links that go to the predecessor
            this.predecessorLaneLinks = new LaneLinksAutomation(basicLane, true);

            // create a automation interface to the lane links that go to the successor
            this.successorLaneLinks = new LaneLinksAutomation(basicLane, false);

            // create the V2X properties
            this.v2X = new LaneV2XPropertiesAutomation(basicLane.V2XLaneProperties);
        }

        #endregion

        #region ci overrides
        
        /// <summary>
        /// Disable the element so it can be destroyed by the GC.
        /// </summary>
        protected override void DisableElement()
        {
            // After this line any lane property access throws a NullReferenceException; the child
            // wrappers are invalidated next so they fail the same way.
            this.encapsulatedObject = null;

            // disable the lane links go to the predecessor
            this.predecessorLaneLinks.IsValid = false;

            // disable the lane links go to the successor
            this.successorLaneLinks.IsValid = false;

            // disable the V2X Propertiesy
            this.v2X.IsValid = false;

            base.DisableElement();
        }
        #endregion

        #region GUI Properties

        /// <summary>
        /// returns the lane index of the lane
        /// </summary>
        public int LaneIndex
        {
            get
            {
                return this.encapsulatedObject.LaneIndex;
            }
        }

        /// <summary>
        /// Lane width in m.
        /// 
        /// returns or sets the width of the lane.
        /// </summary>
        public virtual double Width
        {
            get
            {
                return this.encapsulatedObject.Width;
            }
            set
            {
                // The core object may clamp or reject the value, so it is read back; a difference
                // beyond MinimalDoubleValue means the value was out of bounds and the exception is
                // thrown after the write.
                this.encapsulatedObject.Width = value;

                // throw invalid, when the value is not inside bounds 
                if (System.Math.Abs(value - this.encapsulatedObject.Width) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }


        /// <summary>
        /// returns or sets the drivable flag
        /// </summary>
        [DataPropertyName("IsDrivable")]
        public bool IsDrivable
        {
            get
            {
                return this.encapsulatedObject.IsDrivable;
            }

            set
            {
                // Read-back check: if the core object refuses the flag, the caller gets
                // ArgumentOutOfRangeException instead of a silent no-op.
                this.encapsulatedObject.IsDrivable = value;

                // throw invalid, when the value is not inside bounds 
                if (this.encapsulatedObject.IsDrivable != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// the automation interface to the lane links to the predecessor 
        /// </summary>
        public ILaneLinksInternal PredecessorLaneLinks
        {
            get
            {
                return this.predecessorLaneLinks;
            }
        }

        /// <summary>
        /// the automation interface to the lane links to the successor 
        /// </summary>
        public ILaneLinksInternal SuccessorLaneLinks
        {
            get
            {
                return this.successorLaneLinks;
            }
        }

        /// <summary>
        /// the automation interface to the V2X properties 
        /// </summary>
        public ILaneV2XPropertiesInternal V2X
        {
            get
            {
                return this.v2X;
            }
        }

        /// <summary>
        /// remove all lane links form this lane
        /// </summary>
        public void RemoveAllLaneLinks()
        {
            // Lane links are removed through the core object only; the predecessor and successor
            // wrappers read from it, so they reflect the change.
            this.encapsulatedObject.RemoveAllLaneLinks(true);
        }
        #endregion
    }
}
