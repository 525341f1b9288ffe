/*
 * Lets automation clients read and set the friction value and tire parameter of a road surface.
 * The public Friction and TireParameter properties do the validation: friction must lie between 0
 * and 1 inclusive, and the tire parameter must be one of four named surface conditions. The
 * explicit IMARoadProperties accessors redispatch through the invoker when needed, or else run
 * under an AutomationFlag, check IsValid and forward through the internal interface to those
 * public properties. The two enum types are converted into each other by underlying value.
 */
using System;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Data;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using Internal = torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Handles the road surface(s) describing a custom friction map.
    /// </summary>
    [ComDefaultInterface(typeof(IMARoadProperties))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class RoadSurfaceAutomation : ValidElement, IMARoadProperties, Internal.IRoadPropertiesInternal
    {
        #region IMARoadProperties
        /// <summary>
        /// One invoker per instance, used by every COM accessor below.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The getter redispatches itself by name when InvokeRequired is true, and otherwise reads
        /// the public Friction; if the object is no longer valid it throws COMException.
        /// </summary>
        double IMARoadProperties.Friction
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> func =
                            (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadProperties.get_Friction");
                    return m_STAInvoker.Call<double>(func);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((Internal.IRoadPropertiesInternal)this).Friction;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            // Setting through COM reaches the public setter, so an out-of-range value reaches the
            // client as ArgumentOutOfRangeException.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name string has to match this exact explicit setter, or CreateDelegate
                    // throws ArgumentException.
                    STAInvoker.STACallWrapperVoid<double> func =
                            (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadProperties.set_Friction");
                    m_STAInvoker.Call(func, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((Internal.IRoadPropertiesInternal)this).Friction = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as Friction; the value travels as the internal enum type.
        /// </summary>
        Internal.TireParameterTypesInternal IMARoadProperties.TireParameter
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<TireParameterTypesInternal> func =
                            (STAInvoker.STACallWrapper<TireParameterTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<TireParameterTypesInternal>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadProperties.get_TireParameter");
                    return m_STAInvoker.Call<TireParameterTypesInternal>(func);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((Internal.IRoadPropertiesInternal)this).TireParameter;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            // A value that is not one of the four accepted conditions is rejected by the public
            // setter with ArgumentOutOfRangeException.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<TireParameterTypesInternal> func =
                            (STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMARoadProperties.set_TireParameter");
                    m_STAInvoker.Call<TireParameterTypesInternal>(func, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((Internal.IRoadPropertiesInternal)this).TireParameter = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Set once by the constructor and never null afterwards.
        /// </summary>
        private Surface m_Surface;

        /// <summary>
        /// Gets and sets the friction value of the road surface.
        /// </summary>
        public double Friction
        {
            get 
            { 
                return m_Surface.Friction; 
            }
            set 
            {
                // Both ends are allowed: 0 and 1 are stored, while -0.1 or 1.2 throw.
                if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException();

                m_Surface.Friction = value;
            }
        }

        /// <summary>
        /// Gets or sets the tire parameters.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// If the tire parameter is not within the values specified in TireParameterTypes.
        /// </exception>
        public TireParameterTypesInternal TireParameter
        {
            get
            {
                // The stored condition is cast to the internal enum by its numeric value.
                return (TireParameterTypesInternal)m_Surface.TireParameter;
            }
            set
            {
                // The cast never fails, even for a number that names no member, so the switch
                // below does the checking.
                SurfaceConditionTypes NewParameter = (SurfaceConditionTypes)value;

                // Only Dry, Wet, Icy and Snow are stored; any other number throws and leaves the
                // surface unchanged.
                switch (NewParameter)
                {
                    case SurfaceConditionTypes.Dry:
                    case SurfaceConditionTypes.Wet:
                    case SurfaceConditionTypes.Icy:
                    case SurfaceConditionTypes.Snow:
                        m_Surface.TireParameter = NewParameter;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Creates a new wrapper to automate the use of a road surface.
        /// </summary>
        /// <param name="Surface">The surface to wrap up with the wrapper.</param>
        /// <exception cref="System.ArgumentNullException">
        /// If no surface object is passed an exception is thrown.
        /// </exception>
        public RoadSurfaceAutomation(Surface Surface)
        {
            // Rejecting null here lets both properties use the field without a null check.
            if (Surface == null)
                throw new ArgumentNullException("Surface");

            m_Surface = Surface;
        }

        /// <summary>
        /// Sets the object to an invalid condition.
        /// </summary>
        protected override void DisableElement()
        {
        }
    }
}
