/*
 * Wraps one junction connection point and exposes its current scenery as a COM object that can be
 * switched between adapt, bridge and cutting. A scenery wrapper is built from the connection
 * point's SceneryType. It is rebuilt whenever the point reports a SceneryType change, and the
 * previous wrapper is marked invalid first, so COM clients still holding it get errors instead of
 * reaching a section that no longer applies. Activate takes a type name or number, writes the
 * matching SceneryType to the connection point and returns whatever wrapper the scenery field then
 * holds.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates an object in order to allow the user to perform actions on
    /// it as if the object is not encapsulated. All properties and methods will
    /// call the respective ones from the encapsulated object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctionScenery))]
    [ComVisible(true)]
    public class JunctionSceneryAutomation : ValidElement, IMAJunctionScenery, IJunctionSceneryInternal
    {
        /// <summary>
        /// The connection point being wrapped; it is set to null when the element is disabled.
        /// </summary>
        private IJunctionConnectionPointExtended encapsulatedObject;

        /// <summary>
        /// Assigned by the end of the constructor, since ChangeScenery either sets it or throws.
        /// </summary>
        private JunctionSceneryBase scenery;

        private STAInvoker m_STAInvoker = new STAInvoker();

        public JunctionSceneryAutomation(IJunctionConnectionPointExtended connection)
        {
            if (null == connection)
            {
                throw new System.ArgumentNullException("connection");
            }

            this.encapsulatedObject = connection;
            // Subscribing before ChangeScenery means later SceneryType changes, including those
            // written by ActivateString, rebuild the wrapper.
            this.encapsulatedObject.PropertyChanged += SceneryPropertyChanged;

            ChangeScenery();
        }

        /// <summary>
        /// Since the ModelDesk Client supports multiple projects at the same time, the respective
        /// that are created and attached to a project, should be disabled once the project is closed.
        /// Disabling the element will prevent any actions from been performed on the encapsulated
        /// object.
        /// </summary>
        protected override void DisableElement()
        {
            // The scenery wrapper is invalidated along with this element, so a client that kept a
            // reference to it can no longer reach the section.
            scenery.IsValid = false;

            encapsulatedObject.PropertyChanged -= SceneryPropertyChanged;
            encapsulatedObject = null;
        }

        private void SceneryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SceneryType changes matter; other property changes leave the current wrapper in
            // place.
            if (e.PropertyName.Equals("SceneryType"))
            {
                scenery.IsValid = false;
                ChangeScenery();
            }
        }

        private void ChangeScenery()
        {
            // A Cutting connection point maps to JunctionSceneryBatterAutomation, whose
            // constructor in turn requires the section to have type Batter.
            if (encapsulatedObject.SceneryType == JunctionConnectionPointSceneryTypes.Adapt)
            {
                scenery = new JunctionSceneryAdaptAutomation(encapsulatedObject.Scenery);
            }
            else if (encapsulatedObject.SceneryType == JunctionConnectionPointSceneryTypes.Bridge)
            {
                scenery = new JunctionSceneryBridgeAutomation(encapsulatedObject.Scenery);
            }
            else if (encapsulatedObject.SceneryType == JunctionConnectionPointSceneryTypes.Cutting)
            {
                scenery = new JunctionSceneryBatterAutomation(encapsulatedObject.Scenery);
            }
            else
            {
                // Any other SceneryType value, whether during construction or after a change,
                // surfaces as this exception.
                throw new Exception("Not compatible scenery type.");
            }
        }

        #region IMAJunctionScenery members

        /// <inheritdoc/>
        object IMAJunctionScenery.ActiveElement
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<object>(new STAInvoker.STACallWrapper<object>(() => ((IMAJunctionScenery)this).ActiveElement));
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The returned wrapper's concrete class depends on the current
                        // SceneryType.
                        return (object)((IJunctionSceneryInternal)this).ActiveElement;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <inheritdoc/>
        object IMAJunctionScenery.Activate(object Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<object, object>(new STAInvoker.STACallWrapper<object, object>(type => ((IMAJunctionScenery)this).Activate(type)), Type);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    return (object)((IJunctionSceneryInternal)this).Activate(Type);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
        #endregion

        #region IJunctionSceneryInternal members

        /// <inheritdoc/>
        public object Activate(object Type)
        {
            // A string is resolved by name, so "bridge" and "Bridge" both work, because
            // ActivateString parses case-insensitively.
            if (Type is string typeStr)
            {
                return ActivateString(typeStr);
            }
            else if (Type is int typeInt)
            {
                // An int is first turned into its enum name; an undefined value makes Enum.GetName
                // return null, and that reaches the throw below.
                string typeName = Enum.GetName(typeof(JunctionSceneryTypes), typeInt);
                if (null != typeName && (!typeName.Equals(string.Empty)))
                {
                    return ActivateString(typeName);
                }
            }
            // Reached for undefined ints and for any argument that is neither a string nor an int,
            // such as a double.
            throw new ArgumentOutOfRangeException();
        }

        public object ActiveElement
        {
            get { return this.scenery; }
        }

        private object ActivateString( string type)
        {
            // TryParse also accepts numeric strings, so a digit string parses even when no member
            // has that value; such a value then falls to the else branch below and throws.
            if (Enum.TryParse(type, true, out JunctionSceneryTypes res))
            {
                if (res == JunctionSceneryTypes.Adapt)
                {
                    // Nothing changes when the requested type is already active, so the existing
                    // wrapper is returned as it is.
                    if (encapsulatedObject.SceneryType != JunctionConnectionPointSceneryTypes.Adapt)
                    {
                        // The old wrapper is invalidated before the assignment; if the assignment
                        // raises PropertyChanged for SceneryType, SceneryPropertyChanged builds
                        // the replacement wrapper.
                        scenery.IsValid = false;
                        encapsulatedObject.SceneryType = JunctionConnectionPointSceneryTypes.Adapt;
                    }
                }
                else if (res == JunctionSceneryTypes.Bridge)
                {
                    if (encapsulatedObject.SceneryType != JunctionConnectionPointSceneryTypes.Bridge)
                    {
                        scenery.IsValid = false;
                        encapsulatedObject.SceneryType = JunctionConnectionPointSceneryTypes.Bridge;
                    }
                }
                else if (res == JunctionSceneryTypes.Cutting)
                {
                    if (encapsulatedObject.SceneryType != JunctionConnectionPointSceneryTypes.Cutting)
                    {
                        scenery.IsValid = false;
                        encapsulatedObject.SceneryType = JunctionConnectionPointSceneryTypes.Cutting;
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
                // Returns the scenery field as it stands after the assignment, so the caller sees
                // a new wrapper only if the change notification has already replaced it.
                return scenery;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
                
        }

        #endregion
    }
}
