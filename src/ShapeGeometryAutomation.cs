/*
 * Exposes a ContinuousObject's geometry to COM automation as one active sub-geometry wrapper,
 * chosen by the object's GeometryType. The constructor builds the first wrapper, and a
 * PropertyChanged subscription swaps in a new one whenever GeometryType changes. Activate switches
 * the type by name or by integer and returns the wrapper that is current afterwards. The
 * COM-facing members move calls onto the STA thread through STAInvoker, set an AutomationFlag, and
 * refuse to run once the element is invalid. DisableElement invalidates the current wrapper and
 * detaches from the object.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using System;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Shape geometry automation class.
    /// </summary>
    /// <exclude/>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAShapeGeometry))]
    public class ShapeGeometryAutomation : ValidElement, IMAShapeGeometry, IShapeGeometryInternal
    {
        #region private members

        /// <summary>
        /// The object whose GeometryType decides which wrapper is active; it is cleared to null by
        /// DisableElement.
        /// </summary>
        private ContinuousObject encapsulatedObject;
        /// <summary>
        /// The wrapper for the current GeometryType; a type change replaces it with a new instance
        /// rather than changing it in place.
        /// </summary>
        private ShapeGeometryBase geometry;

        #endregion

        #region public members

        public ShapeGeometryAutomation(ContinuousObject value)
        {
            // Checked before the subscription below, which would otherwise dereference a null
            // value.
            if (value == null) { throw new ArgumentNullException("value"); }
            encapsulatedObject = value;
            // This subscription keeps geometry in step with GeometryType until DisableElement
            // removes it.
            encapsulatedObject.PropertyChanged += EncapsulatedObjectOnPropertyChanged;
            // Each of the five GeometryTypes handled here gets its own wrapper class, built over
            // the same encapsulated object.
            switch (encapsulatedObject.GeometryType)
            {
                case GeometryTypes.ConcreteBarrier:
                    geometry = new ShapeGeometryConcreteBarrierAutomation(encapsulatedObject);
                    break;
                case GeometryTypes.YellowBarrier:
                    geometry = new ShapeGeometryYellowBarrierAutomation(encapsulatedObject);
                    break;
                case GeometryTypes.RedAndWhiteBarrier:
                    geometry = new ShapeGeometryRedAndWhiteBarrierAutomation(encapsulatedObject);
                    break;
                case GeometryTypes.GuardRail:
                    geometry = new ShapeGeometryGuardRailAutomation(encapsulatedObject);
                    break;
                case GeometryTypes.CustomGeometry:
                    geometry = new ShapeGeometryCustomAutomation(encapsulatedObject);
                    break;
            }
        }

        protected override void DisableElement()
        {
            // The current wrapper is disabled together with this element.
            geometry.IsValid = false;
            // Unsubscribing stops the encapsulated object from calling the handler after
            // disabling; the reference is then dropped.
            encapsulatedObject.PropertyChanged -= EncapsulatedObjectOnPropertyChanged;
            encapsulatedObject = null;
        }
        #endregion

        #region callback methods

        private void EncapsulatedObjectOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only GeometryType changes are handled; notifications for any other property are
            // ignored.
            if (e.PropertyName == "GeometryType")
            {
                // The outgoing wrapper is marked invalid before it is replaced, so a wrapper
                // handed out earlier through ActiveElement or Activate stops counting as valid.
                geometry.IsValid = false;
                // Uses the same type-to-wrapper mapping as the constructor.
                switch (encapsulatedObject.GeometryType)
                {
                    case GeometryTypes.ConcreteBarrier:
                        geometry = new ShapeGeometryConcreteBarrierAutomation(encapsulatedObject);
                        break;
                    case GeometryTypes.YellowBarrier:
                        geometry = new ShapeGeometryYellowBarrierAutomation(encapsulatedObject);
                        break;
                    case GeometryTypes.RedAndWhiteBarrier:
                        geometry = new ShapeGeometryRedAndWhiteBarrierAutomation(encapsulatedObject);
                        break;
                    case GeometryTypes.GuardRail:
                        geometry = new ShapeGeometryGuardRailAutomation(encapsulatedObject);
                        break;
                    case GeometryTypes.CustomGeometry:
                        geometry = new ShapeGeometryCustomAutomation(encapsulatedObject);
                        break;
                }
            }
        }
        #endregion

        #region IShapeGeometry members

        /// <summary>
        /// Parses case-insensitively, so "guardrail" selects GuardRail. GeometryType is assigned
        /// only when it differs, and geometry is returned after the assignment, so the caller gets
        /// whichever wrapper is current once any "GeometryType" notification has been handled.
        /// </summary>
        private object ActivateString(string type)
        {
            if (Enum.TryParse(type, true, out GeometryTypesInternal result))
            {
                switch (result)
                {
                    case GeometryTypesInternal.ConcreteBarrier:
                        if (encapsulatedObject.GeometryType != GeometryTypes.ConcreteBarrier)
                        {
                            encapsulatedObject.GeometryType = GeometryTypes.ConcreteBarrier;
                        }
                        break;
                    case GeometryTypesInternal.YellowBarrier:
                        if (encapsulatedObject.GeometryType != GeometryTypes.YellowBarrier)
                        {
                            encapsulatedObject.GeometryType = GeometryTypes.YellowBarrier;
                        }
                        break;
                    case GeometryTypesInternal.RedAndWhiteBarrier:
                        if (encapsulatedObject.GeometryType != GeometryTypes.RedAndWhiteBarrier)
                        {
                            encapsulatedObject.GeometryType = GeometryTypes.RedAndWhiteBarrier;
                        }
                        break;
                    case GeometryTypesInternal.GuardRail:
                        if (encapsulatedObject.GeometryType != GeometryTypes.GuardRail)
                        {
                            encapsulatedObject.GeometryType = GeometryTypes.GuardRail;
                        }
                        break;
                    case GeometryTypesInternal.CustomGeometry:
                        if (encapsulatedObject.GeometryType != GeometryTypes.CustomGeometry)
                        {
                            encapsulatedObject.GeometryType = GeometryTypes.CustomGeometry;
                        }
                        break;
                    default:
                        // Reached for a parsed value that matches none of the five names. For
                        // example, Enum.TryParse accepts the numeric string "99" even though no
                        // member has that value.
                        throw new ArgumentOutOfRangeException();
                }

                return geometry;
            }

            // Thrown for any string that does not parse at all, the empty string included.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Activates the shape geometry and returns the activated shape geometry.
        /// </summary>
        /// <param name="Type">Type is a string, value of the enumeration (e.g. GeometryTypes.GuardRail) or value of the string
        /// based on the GeometryTypes.</param>
        public object Activate(object Type)
        {
            if (Type is string pType)
            {
                // A string argument goes straight to the name-based path.
                return ActivateString(pType);
            }
            if (Type is Int32 pType2)
            {
                // An integer is turned back into its GeometryTypesInternal name, so the string and
                // integer paths share one switch. An undefined integer gets null from Enum.GetName
                // and falls through to the throw.
                string geometryTypesName = Enum.GetName(typeof(GeometryTypesInternal), pType2);
                if ((geometryTypesName != null) && !geometryTypesName.Equals(string.Empty))
                {
                    return ActivateString(geometryTypesName);
                }
            }
            // Any other boxed type, such as a double, is rejected here.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Gets the active element.
        /// </summary>
        public object ActiveElement
        {
            // Returns the field without a validity check; the COM member below adds the STA
            // marshaling and the validity check.
            get { return geometry; }
        }
        #endregion

        #region Automation COM interface methods

        /// <summary>
        /// sta invoker for this instance
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Gets the active element.
        /// </summary>
        object IMAShapeGeometry.ActiveElement
        {
            get
            {
                // When the call arrives off the STA thread, the same getter is re-invoked on that
                // thread through STAInvoker and its result is passed back.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> d = new STAInvoker.STACallWrapper<object>(() => ((IMAShapeGeometry)this).ActiveElement);
                    return m_STAInvoker.Call<object>(d);
                }

                using (new AutomationFlag(true))
                {
                    // Once DisableElement has run, COM callers get a COMException instead of a
                    // wrapper.
                    if (IsValid == true)
                    {
                        return ((IShapeGeometryInternal)this).ActiveElement;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }


        /// <summary>
        /// Activates the shape geometry and returns the activated shape geometry.
        /// </summary>
        /// <param name="Type">Type is a string, value of the enumeration (e.g. GeometryTypes.GuardRail) or value of the string
        /// based on the GeometryTypes.</param>
        object IMAShapeGeometry.Activate(object Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Marshals Activate the same way, forwarding the Type argument unchanged.
                STAInvoker.STACallWrapper<object, object> d = new STAInvoker.STACallWrapper<object, object>(((IMAShapeGeometry)this).Activate);
                return m_STAInvoker.Call<object, object>(d, Type);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid == true)
                {
                    // The cast reaches the public Activate above, which implements the internal
                    // interface.
                    return ((IShapeGeometryInternal)this).Activate(Type);
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        #endregion
    }
}
