/*
 * Wraps a town environment section as a COM-visible automation object exposing its building type,
 * its street lights and the general scenery values (name, length, position, speed limit, side
 * selection, embankment width). The constructor accepts only town sections, casts the encapsulated
 * object to a predefined settlement and builds a street-light wrapper and a building-type wrapper
 * from it. Each COM member follows the same three steps: hand the call to the STAInvoker when it
 * reports InvokeRequired, open an AutomationFlag scope, then either forward to the matching
 * internal interface or throw a COMException if the object has been invalidated. DisableElement
 * invalidates both child wrappers before the base element.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMACityScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class CitySceneryAutomation : PredefinedSceneryBase, IMACityScenery, ICitySceneryInternal, IPredefinedSceneryInternal, IBaseSceneryInternal, IBaseAliasElementInternal
    {
        #region construction

        /// <summary>
        /// Constructs a new city scenery.
        /// </summary>
        public CitySceneryAutomation(EnvironmentSection scenery)
            : base(scenery)
        {
            // A section of any other type fails with an ArgumentException before the child
            // wrappers exist; the casts on the next lines throw InvalidCastException if a town
            // section's encapsulated object is not an ESPredefinedSettlement.
            if (scenery.Type != EnvironmentSectionTypes.Town)
                throw new System.ArgumentException("Scenery is not of type city.");
            // The street-light wrapper is built over the settlement's StreetLamp object rather
            // than the settlement itself, while the building-type wrapper on the next line gets
            // the whole settlement.
            streetLights = new StreetLightsAutomation(((ESPredefinedSettlement)EncapsulatedObject).StreetLamp);
            buildingType = new BuildingTypeAutomation(((ESPredefinedSettlement)EncapsulatedObject));
        }

        #endregion
        #region member variables

        /// <summary>
        /// Both child wrappers are created once in the constructor, and the COM and internal
        /// properties return these same instances.
        /// </summary>
        private StreetLightsAutomation streetLights;
        private BuildingTypeAutomation buildingType;

        #endregion
        #region member methods

        protected override void DisableElement()
        {
            // Children are invalidated before the base call so that wrappers already handed to
            // callers also start throwing COMException.
            streetLights.IsValid = false;
            buildingType.IsValid = false;
            base.DisableElement();
        }

        #endregion
        #region ICitySceneryInternal Members

        /// <summary>
        /// This is the internal view of the street lights; the COM property
        /// IMACityScenery.StreetLights returns this same object cast to IMAStreetLights.
        /// </summary>
        public IStreetLightsInternal StreetLights
        {
            get { return streetLights; }
        }

        #endregion
        #region ICitySceneryInternal Members

        /// <summary>
        /// This is the internal view of the building type; IMACityScenery.BuildingType returns this
        /// same object cast to IMABuildingType.
        /// </summary>
        public IBuildingTypeInternal BuildingType
        {
            get { return buildingType; }
        }

        #endregion
        #region IMACityScenery Members

        /// <summary>
        /// Each instance has one invoker, and every explicit IMACityScenery member below consults
        /// it before touching the wrapped data.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// This explicit implementation is reachable only through IMACityScenery; the lambda casts
        /// this to the interface because the unqualified name would resolve to the public
        /// IBuildingTypeInternal property.
        /// </summary>
        IMABuildingType IMACityScenery.BuildingType
        {
            get
            {
                // When a thread switch is needed, the getter calls itself again through the
                // invoker and returns that result, so the validity check below runs only on the
                // call where InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMABuildingType> caller = new STAInvoker.STACallWrapper<IMABuildingType>(() => ((IMACityScenery)this).BuildingType);
                    return m_STAInvoker.Call<IMABuildingType>(caller);
                }

                // The using block disposes the flag on every exit, including when the COMException
                // below is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The cast succeeds only if the BuildingTypeAutomation instance also
                        // implements IMABuildingType; otherwise an InvalidCastException is raised
                        // instead of a value.
                        return (IMABuildingType)((ICitySceneryInternal)this).BuildingType;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        double IMACityScenery.EmbankmentWidth
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> caller = new STAInvoker.STACallWrapper<double>(() => ((IMACityScenery)this).EmbankmentWidth);
                    // Getter and setter share the same invoker, so reads and writes of one value
                    // take the same thread route.
                    return m_STAInvoker.Call<double>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // EmbankmentWidth is read through the IPredefinedSceneryInternal cast,
                        // because this class declares no such member of its own.
                        return ((IPredefinedSceneryInternal)this).EmbankmentWidth;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper takes the new value as its argument, so the same setter
                    // runs again with it through the invoker.
                    STAInvoker.STACallWrapperVoid<double> caller = new STAInvoker.STACallWrapperVoid<double>(v => ((IMACityScenery)this).EmbankmentWidth = v);
                    m_STAInvoker.Call<double>(caller, value);
                    // Without this return, the setter would also write the value on the current
                    // thread after the invoker's call.
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // The value is forwarded unchanged, and any validation of it is left to the
                    // internal setter.
                    if (IsValid)
                    {
                        ((IPredefinedSceneryInternal)this).EmbankmentWidth = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        int IMACityScenery.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> caller = new STAInvoker.STACallWrapper<int>(() => ((IMACityScenery)this).Index);
                    return m_STAInvoker.Call<int>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Index is fetched from the internal interface on each read rather than
                        // kept here, so it reflects the current internal value.
                        return ((IBaseSceneryInternal)this).Index;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Length, Name and SpeedLimit forward to IBaseSceneryInternal, while EmbankmentWidth and
        /// SideSelection forward to IPredefinedSceneryInternal, so the stored values live behind
        /// those interface implementations and not in this class.
        /// </summary>
        double IMACityScenery.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> caller = new STAInvoker.STACallWrapper<double>(() => ((IMACityScenery)this).Length);
                    return m_STAInvoker.Call<double>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Length;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> caller = new STAInvoker.STACallWrapperVoid<double>(v => ((IMACityScenery)this).Length = v);
                    m_STAInvoker.Call<double>(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).Length = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Name is passed through unchanged in both directions, including a null or empty string,
        /// since neither accessor inspects it.
        /// </summary>
        string IMACityScenery.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> caller = new STAInvoker.STACallWrapper<string>(() => ((IMACityScenery)this).Name);
                    return m_STAInvoker.Call<string>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Name;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> caller = new STAInvoker.STACallWrapperVoid<string>(v => ((IMACityScenery)this).Name = v);
                    m_STAInvoker.Call<string>(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).Name = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// S has no setter on the COM interface; its value is read from IBaseSceneryInternal.
        /// </summary>
        double IMACityScenery.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> caller = new STAInvoker.STACallWrapper<double>(() => ((IMACityScenery)this).S);
                    return m_STAInvoker.Call<double>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).S;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// SideSelection uses the same internal enumeration type on both sides, so this wrapper
        /// performs no conversion.
        /// </summary>
        ScenerySideSelectionTypesInternal IMACityScenery.SideSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal> caller = new STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal>(() => ((IMACityScenery)this).SideSelection);
                    return m_STAInvoker.Call<ScenerySideSelectionTypesInternal>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IPredefinedSceneryInternal)this).SideSelection;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal> caller = new STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal>(v => ((IMACityScenery)this).SideSelection = v);
                    // As with the other setters, the invoker call replays the assignment, and the
                    // early return keeps the value from being written a second time.
                    m_STAInvoker.Call<ScenerySideSelectionTypesInternal>(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IPredefinedSceneryInternal)this).SideSelection = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// SpeedLimit is forwarded as a double in both directions; any unit or range rule is left
        /// to the internal implementation.
        /// </summary>
        double IMACityScenery.SpeedLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> caller = new STAInvoker.STACallWrapper<double>(() => ((IMACityScenery)this).SpeedLimit);
                    return m_STAInvoker.Call<double>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).SpeedLimit;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> caller = new STAInvoker.STACallWrapperVoid<double>(v => ((IMACityScenery)this).SpeedLimit = v);
                    m_STAInvoker.Call<double>(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).SpeedLimit = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the wrapper built in the constructor over the settlement's StreetLamp, cast to
        /// the COM interface.
        /// </summary>
        IMAStreetLights IMACityScenery.StreetLights
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAStreetLights> caller = new STAInvoker.STACallWrapper<IMAStreetLights>(() => ((IMACityScenery)this).StreetLights);
                    return m_STAInvoker.Call<IMAStreetLights>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMAStreetLights)((ICitySceneryInternal)this).StreetLights;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The scenery type is read-only here, and for this class the constructor has already
        /// required a town section.
        /// </summary>
        SceneryTypesInternal IMACityScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<SceneryTypesInternal> caller = new STAInvoker.STACallWrapper<SceneryTypesInternal>(() => ((IMACityScenery)this).Type);
                    return m_STAInvoker.Call<SceneryTypesInternal>(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Type;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Forwards PropertyName to the IBaseAliasElementInternal implementation and returns its
        /// boolean result unchanged.
        /// </summary>
        bool IMACityScenery.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The two-type wrapper carries PropertyName as its argument, so the nested call
                // receives the same name.
                STAInvoker.STACallWrapper<bool, string> caller = new STAInvoker.STACallWrapper<bool, string>(name => ((IMACityScenery)this).AddAlias(name));
                return m_STAInvoker.Call<bool, string>(caller, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    // An invalidated scenery throws here rather than returning false, so COM
                    // clients see a failure and not a false result.
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion
    }
}
