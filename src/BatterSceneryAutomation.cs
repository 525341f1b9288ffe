/*
 * Exposes one batter-type scenery section to COM automation clients through the IMABatterScenery
 * interface. Each member of that interface takes the same route. When the per-instance STAInvoker
 * reports InvokeRequired, a delegate bound to the same accessor is built by name and passed to the
 * invoker. Otherwise the member opens an AutomationFlag scope, throws a COMException if the object
 * is no longer valid, and forwards to the matching member of IBaseSceneryInternal,
 * IMarginBasedSceneryInternal or IBaseAliasElementInternal on this same object. The public Margin
 * property, tagged with DataPropertyName, skips that route and works on the wrapped ESBatter
 * directly.
 */
using System;
using System.Reflection; 
using System.Runtime.InteropServices; 
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation; 
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;  
using torneTec.ModelDesk.Shared.Automation.Internal; 
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using static torneTec.Common.Automation.STAInvoker;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so clients bind to
    /// IMABatterScenery as the default interface. The constructor hands the section to SceneryBase
    /// first. It then throws ArgumentException for any section whose Type is not
    /// EnvironmentSectionTypes.Batter, so no instance is handed out for another section type.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMABatterScenery))] 
    public class BatterSceneryAutomation : SceneryBase, IMABatterScenery, IBatterSceneryInternal
    {
        /// <summary>
        /// Each wrapper owns its own invoker, and every interface member asks it whether the call
        /// has to be redirected before touching the scenery data.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        
        /// <summary>
        ///  Constructor
        /// </summary>
        public BatterSceneryAutomation(EnvironmentSection scenery): base(scenery)
        {
            // check Type
            if (scenery.Type != EnvironmentSectionTypes.Batter)
                throw new System.ArgumentException("Scenery is not of type batter.");          
        }

        #region IMABatterScenery Members

        /// <summary>
        /// index of the batter scenery element in the scenery collection of the road builder 
        /// </summary>
        int IMABatterScenery.Index
        {
            get
            {
                // MethodInfo.GetCurrentMethod().Name yields the compiled name of this getter, so
                // CreateDelegate binds a delegate back to this very accessor on this instance. The
                // delegate type has to match the accessor's signature (no parameters, int result),
                // otherwise CreateDelegate throws ArgumentException.
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<int> hDelegate =
                        (STACallWrapper<int>)Delegate.CreateDelegate(typeof(STACallWrapper<int>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    // The result of the invoker's Call is returned unchanged; the scenery data
                    // itself is only read in the else branch of this same getter.
                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    // The AutomationFlag instance lives for the whole block and is disposed on
                    // leaving it, including when the validity check below throws.
                    using (new AutomationFlag(true))
                    {
                        // An invalidated wrapper answers the COM client with a COMException
                        // instead of reading from the underlying section.
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        // Casting to IBaseSceneryInternal selects that interface's Index member on
                        // this object rather than calling IMABatterScenery.Index again.
                        return ((IBaseSceneryInternal)this).Index;
                    }
                }
            }
        }

        /// <summary>
        /// length of the batter element 
        /// </summary>
        double IMABatterScenery.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBaseSceneryInternal)this).Length;
                    }
                }
            }
            // Setters use the void wrapper with one double parameter, matching the set accessor,
            // and pass the incoming value along so the redirected call assigns the same number.
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The check comes before the assignment, so a write on an invalid object
                        // leaves the section untouched and only raises the COMException.
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IBaseSceneryInternal)this).Length = value;
                    }
                }
            }
        }

        /// <summary>
        /// Margin property
        /// </summary>
        [DataPropertyName("Margin")]        
        public double Margin
        {
            // Reads straight from the encapsulated object cast to ESBatter, with neither the
            // invoker redirect nor the validity check used by the interface members. The cast
            // throws InvalidCastException if the encapsulated object is not an ESBatter.
            get { return ((ESBatter)EncapsulatedObject).Margin; }
            // No range check happens here; the value is passed to the ESBatter as given.
            set 
            {                 
                ((ESBatter)EncapsulatedObject).Margin = value;
            }
        }

        /// <summary>
        /// Margin property
        /// </summary>
        double IMABatterScenery.Margin
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        // Margin is read through IMarginBasedSceneryInternal, not through
                        // IBaseSceneryInternal like the other scenery values of this class.
                        return ((IMarginBasedSceneryInternal)this).Margin;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IMarginBasedSceneryInternal)this).Margin = value;
                    }
                }
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        string IMABatterScenery.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<string> hDelegate =
                        (STACallWrapper<string>)Delegate.CreateDelegate(typeof(STACallWrapper<string>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBaseSceneryInternal)this).Name;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<string> hDelegate =
                        (STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<string>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    // In this direct branch the string, including null, is handed to
                    // IBaseSceneryInternal.Name as received.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IBaseSceneryInternal)this).Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// start coordinate in direction of the reference line of a single scenery element
        /// </summary>
        double IMABatterScenery.S
        {
            // Only a getter is offered for the start coordinate; IMABatterScenery has no way to
            // set S through this class.
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBaseSceneryInternal)this).S;
                    }
                }
            }
        }

        /// <summary>
        /// SpeedLimit attribute of scenery element
        /// </summary>
        double IMABatterScenery.SpeedLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBaseSceneryInternal)this).SpeedLimit;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IBaseSceneryInternal)this).SpeedLimit = value;
                    }
                }
            }
        }

        /// <summary>
        /// type of the listed Scenery element 
        /// </summary>
        SceneryTypesInternal IMABatterScenery.Type
        {
            // Read-only; the element type comes from IBaseSceneryInternal.Type.
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<SceneryTypesInternal> hDelegate =
                        (STACallWrapper<SceneryTypesInternal>)Delegate.CreateDelegate(typeof(STACallWrapper<SceneryTypesInternal>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBaseSceneryInternal)this).Type;
                    }
                }
            }
        }

        /// AddAlias
        bool IMABatterScenery.AddAlias(string PropertyName)
        {
            // Same redirect as the properties, written with an early return. The delegate type
            // STACallWrapper<bool, string> matches this method's string parameter and bool result,
            // and PropertyName is passed to the invoker with the call.
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapper<bool, string> wrapper =
                    (STACallWrapper<bool, string>)Delegate.CreateDelegate(
                        typeof(STACallWrapper<bool, string>),
                        this,
                        MethodInfo.GetCurrentMethod()!.Name);

                return m_STAInvoker.Call(wrapper, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }

                // The bool from IBaseAliasElementInternal.AddAlias is passed back to the COM
                // client unchanged.
                return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
        }        
        #endregion
    }
}
