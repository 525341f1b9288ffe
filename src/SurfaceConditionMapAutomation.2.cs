/*
 * Exposes a tire map to COM as a surface-condition map through IMASurfaceConditionMap, and also
 * implements ISurfaceConditionMapInternal with plain public properties. Each explicit COM member
 * checks m_STAInvoker.InvokeRequired. When it is set, the member builds a delegate to its own
 * explicit accessor by metadata name and passes it, with any new value, to m_STAInvoker.Call.
 * Otherwise the member opens an AutomationFlag scope, throws a COMException if IsValid is false,
 * and forwards to an internal interface. The public properties read and write the wrapped TireMap;
 * Length and TireParameter validate their input, and Type is fixed.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Data.DefaultValues;
using torneTec.ModelDesk.RoadGenerator.Data;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With no generated class interface, COM clients see only the implemented interfaces, and
    /// IMASurfaceConditionMap is the default.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMASurfaceConditionMap))]
    public class SurfaceConditionMapAutomation : BaseMapAutomation, IMASurfaceConditionMap, ISurfaceConditionMapInternal
    {
        /// <summary>
        /// Casts the wrapped map from the base class on every access, so an InvalidCastException
        /// follows if MapToWrap holds anything other than a TireMap.
        /// </summary>
        protected TireMap TireMap
        {
            get { return (TireMap)MapToWrap; }
        }

        /// <summary>
        /// Initializes a new instance of the SurfaceConditionMap class.
        /// </summary>
        /// <param name="TireMap">The TireMap this instance is a representation of.</param>
        public SurfaceConditionMapAutomation(TireMap TireMap)
            : base(TireMap)
        {
        }

        /// <summary>
        /// Per-instance invoker that every explicit member in this class shares.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();
        
        /// <summary>
        /// Length of the Map considered (also Drivingway-length)
        /// </summary>
        double IMASurfaceConditionMap.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match the compiler's name for the explicit accessor,
                    // including the interface namespace. A mismatch shows up only at run time, as
                    // an exception from CreateDelegate.
                    STAInvoker.STACallWrapper<double> caller = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.get_Length");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // Resolves to the public Length property below, so COM callers and internal
                    // callers read the same TireMap.Length.
                    if (this.IsValid)
                        return ((ISurfaceConditionMapInternal)this).Length;

                    throw new COMException("Object is invalid.");
                }

            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use the void wrapper type, and the new value is passed along so the
                    // redirected call applies the same length.
                    STAInvoker.STACallWrapperVoid<double> caller = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.set_Length");
                    m_STAInvoker.Call(caller, value);
                    // Returning here keeps the assignment below from running again after the
                    // redirected call.
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // Goes through the public Length setter, so a COM write below
                    // MinimalDoubleValue raises ArgumentOutOfRangeException inside the flag scope.
                    if (this.IsValid)
                        ((ISurfaceConditionMapInternal)this).Length = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Length of the Map considered (also Drivingway-length)
        /// </summary>
        public double Length
        {
            get { return TireMap.Length; }
            set 
            {
                // The bound is inclusive: a value equal to MinimalDoubleValue is stored, and
                // anything smaller is rejected before TireMap is touched.
                if (value < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();

                TireMap.Length = value; 
            }
        }

        /// <summary>
        /// Tireparameter describing the surface
        /// </summary>
        TireParameterTypesInternal IMASurfaceConditionMap.TireParameter
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<TireParameterTypesInternal> caller = (STAInvoker.STACallWrapper<TireParameterTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<TireParameterTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.get_TireParameter");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // Forwards to the public TireParameter, which converts between the internal
                    // enum and SurfaceConditionTypes by numeric value.
                    if (this.IsValid)
                        return ((ISurfaceConditionMapInternal)this).TireParameter;

                    throw new COMException("Object is invalid.");
                }

            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<TireParameterTypesInternal> caller = (STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.set_TireParameter");
                    m_STAInvoker.Call(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // Both redirected and local writes end in the public setter, so its four-value
                    // check also applies to COM callers.
                    if (this.IsValid)
                        ((ISurfaceConditionMapInternal)this).TireParameter = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Tireparameter describing the surface
        /// </summary>
        public TireParameterTypesInternal TireParameter
        {
            // The stored SurfaceConditionTypes is cast to TireParameterTypesInternal by its
            // underlying number, so this relies on the two enums sharing numeric values.
            get { return (TireParameterTypesInternal)TireMap.Tireparameter; }
            set
            {
                // Casting first lets the switch accept only SurfaceConditionTypes members. A
                // number that matches none of Ice, Snow, Dry or Wet goes to default, even if it is
                // a defined TireParameterTypesInternal member.
                switch ((SurfaceConditionTypes)value)
                {
                    case SurfaceConditionTypes.Ice:
                    case SurfaceConditionTypes.Snow:
                    case SurfaceConditionTypes.Dry:
                    case SurfaceConditionTypes.Wet:
                        // The map changes only here, so a rejected value leaves the previous
                        // parameter in place.
                        TireMap.Tireparameter = (SurfaceConditionTypes)value;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Type of the map
        /// </summary>
        FrictionBasedSurfaceTypes IMASurfaceConditionMap.Type
        {
            // Read-only for COM, because neither path offers a setter.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes> caller = (STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.get_Type");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // Always yields SurfaceCondition, since the public Type does not consult the
                    // map.
                    if (this.IsValid)
                        return ((ISurfaceConditionMapInternal)this).Type;

                    throw new COMException("Object is invalid.");
                }

            }
        }
        /// <summary>
        /// Type of the map
        /// </summary>
        public FrictionBasedSurfaceTypes Type
        {
            // Fixed result that does not depend on the wrapped TireMap.
            get { return FrictionBasedSurfaceTypes.SurfaceCondition; }
        }

        /// <summary>
        /// Width of the Map
        /// </summary>
        double IMASurfaceConditionMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> caller = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.get_Width");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // Width follows the same redirect-then-forward pattern as Length.
                    if (this.IsValid)
                        return ((ISurfaceConditionMapInternal)this).Width;

                    throw new COMException("Object is invalid.");
                }

            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> caller = (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.set_Width");
                    m_STAInvoker.Call(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // Unlike Length, the public Width setter hands the value to TireMap.Width with
                    // no range test of its own.
                    if (this.IsValid)
                        ((ISurfaceConditionMapInternal)this).Width = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Width of the Map
        /// </summary>
        public double Width
        {
            get { return TireMap.Width; }
            set { TireMap.Width = value; }
        }


        /// <summary>
        /// Reference point of the Roadsurfacemap. The drivingway of the map is orthogonal to this elevation at the given position
        /// </summary>
        IMAReferencePoint IMASurfaceConditionMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAReferencePoint> caller = (STAInvoker.STACallWrapper<IMAReferencePoint>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMAReferencePoint>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.get_ReferencePoint");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // ReferencePoint is read through IRoadSurfaceMapInternal and cast to
                    // IMAReferencePoint. The cast throws InvalidCastException if the returned
                    // object does not implement that interface.
                    if (this.IsValid)
                        return (IMAReferencePoint)((IRoadSurfaceMapInternal)this).ReferencePoint;

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Name of the element
        /// </summary>
        string IMASurfaceConditionMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> caller = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.get_Name");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // Name is read and written through IRoadSurfaceMapInternal rather than
                    // ISurfaceConditionMapInternal.
                    if (this.IsValid)
                        return ((IRoadSurfaceMapInternal)this).Name;

                    throw new COMException("Object is invalid.");
                }

            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> caller = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaceConditionMap.set_Name");
                    // Redirected writes carry the new name as the single argument.
                    m_STAInvoker.Call(caller, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    // The name is passed on unchanged, because this layer adds no check for null
                    // or empty strings.
                    if (this.IsValid)
                        ((IRoadSurfaceMapInternal)this).Name = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }
    }
}
