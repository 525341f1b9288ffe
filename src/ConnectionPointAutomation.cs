using System;
using System.ComponentModel;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for connection point automations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ConnectionPointAutomation : ValidElement, IConnectionPointInternal            
    {
        #region members

        /// <summary>
        /// the encapsulated object
        /// </summary>
        private IConnectionPoint encapsulatedObject;

        /// <summary>
        /// the owner of the connection point
        /// </summary>
        private RoadNetworkElementAutomation owner;

        /// <summary>
        /// the counter part automation interface
        /// </summary>
        private IConnectionPointInternal counterPart;
        #endregion

        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name = "connectionPoint">encapsulated object</param>
        /// <param name="owner">the owner of the connection point</param>
        public ConnectionPointAutomation(IConnectionPoint connectionPoint, RoadNetworkElementAutomation owner)
        {
            if (connectionPoint == null)
            {
                throw new ArgumentNullException("ConnectionPoint");
            }

            this.encapsulatedObject = connectionPoint;
            // The owner is stored without a null check, so Owner may return null.
            this.owner = owner;

            // refrence automation
            this.encapsulatedObject.WrapperAutomation = this;

            // update counter part
            this.UpdateCounterPart(connectionPoint);

            // Subscribing after the first UpdateCounterPart keeps the initial lookup from running
            // twice.
            this.encapsulatedObject.PropertyChanged += this.ConnectionPoint_PropertyChanged;
        }
        #endregion

        #region event handler
        /// <summary>
        /// event handler for connection point core object property change
        /// </summary>
        /// <param name="sender">sender (core object)</param>
        /// <param name="e">event argument</param>
        private void ConnectionPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a counterpart change matters here; the name comparison is case-sensitive, and a
            // null PropertyName throws.
            if (e.PropertyName.Equals("CounterPart"))
            {
                // update counter part
                this.UpdateCounterPart(sender as IConnectionPoint);
            }
        }
        #endregion

        #region Internals

        #region ci overrides

        /// <summary>
        /// disable the element
        /// </summary>
        protected override void DisableElement()
        {
            // The null check lets DisableElement run twice without failing.
            if (this.encapsulatedObject != null)
            {
                // Clearing the back reference stops the other side from pairing with this wrapper
                // in UpdateCounterPart.
                this.encapsulatedObject.WrapperAutomation = null;

                this.encapsulatedObject.PropertyChanged -= this.ConnectionPoint_PropertyChanged;

                this.encapsulatedObject = null;
            }
        }

        #endregion

        #region helper
        /// <summary>
        /// update the counter part automation interface
        /// </summary>
        /// <param name="connectionPoint">the connection point core object</param>
        private void UpdateCounterPart(IConnectionPoint connectionPoint)
        {
            if (connectionPoint != null)
            {
                IConnectionPoint counterPart = connectionPoint.CounterPart;                

                if (counterPart != null)
                {
                    // update counter part of counter part automation interface
                    ConnectionPointAutomation other = counterPart.WrapperAutomation as ConnectionPointAutomation;
                    // If the other side has no wrapper yet, this side's CounterPart stays
                    // unchanged; the other wrapper links both when it is constructed.
                    if (other != null)
                    {
                        // Both sides are set together so each wrapper points to the other.
                        other.CounterPart = this;
                        this.CounterPart = other;
                    }
                }
                else
                {
                    // When the core object has lost its counterpart, only this side is cleared;
                    // the former partner's wrapper keeps its reference until its own event fires.
                    this.CounterPart = null;
                }
            }
        }
        #endregion
        #endregion

        #region Automation Interface

        /// <summary>
        /// adapt the properties to those of the counterpart
        /// </summary>
        public void AdaptProperties()
        {
            this.encapsulatedObject.AdaptFromCounterpart();
        }

        /// <summary>
        /// returns the counterpart automation interface
        /// </summary>
        public IConnectionPointInternal CounterPart
        {
            get
            {
                return this.counterPart;
            }
            internal set
            {
                this.counterPart = value;
            }
        }

        /// <summary>
        /// disconnect from counter part
        /// </summary>
        public void Disconnect()
        {
            this.encapsulatedObject.Disconnect();
        }
        /// <summary>
        /// is the connection point consistent
        /// </summary>
        public bool IsConsistent
        {
            get
            {
                return this.encapsulatedObject.IsValid;
            }
        }

        /// <summary>
        /// modify the core object and connect this connection point to the other connection point
        /// </summary>
        /// <param name="variable">the other connection point</param>
        /// <returns>true when ok otherwise false</returns>
        public bool ModifyAndConnect(object variable)
        {
            bool retVal = false;
            // Anything other than a ConnectionPointAutomation, including null, returns false
            // without touching the core object.
            ConnectionPointAutomation cp = variable as ConnectionPointAutomation;
            if (cp != null)
            {
                // The flag is set on the owner for the duration of the call; if ModifyAndConnect
                // throws, it is never reset.
                this.encapsulatedObject.Owner.IsConnectionInProgress = true;
                retVal = this.encapsulatedObject.ModifyAndConnect(cp.encapsulatedObject);
                this.encapsulatedObject.Owner.IsConnectionInProgress = false;
            }
            return retVal;
        }

        /// <summary>
        /// move the owner of this connection point to the position of the other connection point
        /// and connect this connection point to the other connection point
        /// </summary>
        /// <param name="variable">the other connection point</param>
        /// <returns>true when ok otherwise false</returns>
        public bool MoveAndConnect(object variable)
        {
            bool retVal = false;
            ConnectionPointAutomation cp = variable as ConnectionPointAutomation;
            if (cp != null)
            {
                // Same pattern as ModifyAndConnect; an exception leaves IsConnectionInProgress set
                // to true.
                this.encapsulatedObject.Owner.IsConnectionInProgress = true;
                retVal = this.encapsulatedObject.MoveAndConnect(cp.encapsulatedObject);
                this.encapsulatedObject.Owner.IsConnectionInProgress = false;
            }
            return retVal;
        }
        /// <summary>
        /// returns owner of connectionpoint
        /// </summary>
        public IRoadNetworkElementInternal Owner
        {
            get
            {
                return this.owner;
            }
        }
        #endregion
    }
}
