/*
 * Exposes a bridge environment section to COM automation clients through IMABridgeScenery,
 * wrapping an EnvironmentSection whose type must be Bridge. Every explicit interface member
 * follows one pattern. When the STAInvoker reports that marshalling is required, the member
 * re-enters itself through a delegate. Otherwise it opens an AutomationFlag scope, checks IsValid
 * and forwards to an internal interface. Height and Margin reach the public properties in this
 * class, which write the ESBridge value, read it back and throw if the stored value differs from
 * the requested one. The other members reach inherited implementations.
 */
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using ESBridge = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESBridge;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients bind to
    /// IMABridgeScenery as the default interface.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMABridgeScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class BridgeSceneryAutomation : SceneryBase, IMABridgeScenery, IBridgeSceneryInternal, IBaseSceneryInternal, IBaseAliasElementInternal, IMarginBasedSceneryInternal
    {
        /// <summary>
        /// Each wrapper owns its own invoker, and every explicit member consults it before touching
        /// the bridge data.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();


        /// <summary>
        /// base(scenery) runs before the type check, so a non-bridge section reaches the base
        /// constructor before the ArgumentException is thrown; the later casts of
        /// EncapsulatedObject to ESBridge assume the section passed this check.
        /// </summary>
        public BridgeSceneryAutomation(EnvironmentSection scenery)
            : base(scenery)
        {
            if (scenery.Type != EnvironmentSectionTypes.Bridge)
            {
                throw new System.ArgumentException("Scenery is not of type bridge.");
            }
        }

        /// <summary>
        /// The getter reads ESBridge directly with no IsValid check or AutomationFlag; COM callers
        /// reach this property through IMarginBasedSceneryInternal, which adds those steps.
        /// </summary>
        [DataPropertyName("Margin")]
        public double Margin
        {
            get
            {
                return ((ESBridge)this.EncapsulatedObject).Margin;
            }
            set
            {
                ((ESBridge)this.EncapsulatedObject).Margin = value;

                // Read-back check: the value is written first and then compared with the request
                // within MinimalDoubleValue. If the model stores 1.5 when 2.0 was asked, then |1.5
                // - 2.0| = 0.5, which exceeds any tolerance below 0.5, so
                // ArgumentOutOfRangeException is thrown while the stored 1.5 stays in place.
                if (System.Math.Abs(((ESBridge)this.EncapsulatedObject).Margin - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Height")]
        public double Height
        {
            get
            {
                return ((ESBridge)this.EncapsulatedObject).Height;
            }
            set
            {
                ((ESBridge)this.EncapsulatedObject).Height = value;

                ((ESBridge)this.EncapsulatedObject).Height = value;
                // Same read-back rule as Margin: whatever ESBridge kept after the assignment is
                // compared with the request, and a difference beyond MinimalDoubleValue raises
                // ArgumentOutOfRangeException.
                if (System.Math.Abs(((ESBridge)this.EncapsulatedObject).Height - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        #region IMABridgeScenery Members

        /// <summary>
        /// This is the COM-facing Height; it adds thread marshalling, the automation flag and the
        /// validity check around the public Height above.
        /// </summary>
        double IMABridgeScenery.Height
        {
            get
            {
                // When a marshal is needed, the delegate calls this same explicit member again
                // through the invoker, so the direct branch below is the one that finally reads
                // the value.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> stacallWrapper = delegate()
                    {
                        return ((IMABridgeScenery)this).Height;
                    };
                    return this.m_STAInvoker.Call<double>(stacallWrapper);
                }
                double result;
                // The using block disposes the flag on every exit path, including when the
                // COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The class lists IBridgeSceneryInternal and declares a public Height, so
                        // this cast resolves to that property through interface mapping.
                        result = ((IBridgeSceneryInternal)this).Height;
                    }
                    else
                    {
                        // An object that is no longer valid is reported to COM clients as a
                        // COMException rather than returning stale data.
                        throw new COMException("Object is invalid.");
                    }
                }
                return result;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = delegate(double d)
                    {
                        ((IMABridgeScenery)this).Height = d;
                    };
                    // The new value is passed as the delegate argument so the marshalled call sets
                    // exactly what the caller supplied.
                    m_STAInvoker.Call<double>(call, value);
                    // Returning here keeps the direct branch from also running on the calling
                    // thread.
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBridgeSceneryInternal)this).Height = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Read-only over COM; the value comes from the inherited IBaseSceneryInternal
        /// implementation, because this class declares no Index.
        /// </summary>
        int IMABridgeScenery.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> call = delegate()
                    {
                        return ((IMABridgeScenery)this).Index;
                    };
                    return m_STAInvoker.Call<int>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Index;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Length is readable and writable; both directions go through the inherited
        /// IBaseSceneryInternal member, with no read-back check in this class.
        /// </summary>
        double IMABridgeScenery.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABridgeScenery)this).Length;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Length;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = delegate(double d)
                    {
                        ((IMABridgeScenery)this).Length = d;
                    };
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).Length = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Margin forwards through IMarginBasedSceneryInternal to the public Margin above, so its
        /// read-back check applies here, and an ArgumentOutOfRangeException from it leaves the flag
        /// scope and reaches the COM caller.
        /// </summary>
        double IMABridgeScenery.Margin
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABridgeScenery)this).Margin;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IMarginBasedSceneryInternal)this).Margin;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = delegate(double d)
                    {
                        ((IMABridgeScenery)this).Margin = d;
                    };
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IMarginBasedSceneryInternal)this).Margin = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Name uses the string variants of the wrappers, and the value is handed to the inherited
        /// IBaseSceneryInternal implementation.
        /// </summary>
        string IMABridgeScenery.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = delegate()
                    {
                        return ((IMABridgeScenery)this).Name;
                    };
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Name;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> call = delegate(string S)
                    {
                        ((IMABridgeScenery)this).Name = S;
                    };
                    m_STAInvoker.Call<string>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).Name = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// S is read-only here and is served by the inherited IBaseSceneryInternal member.
        /// </summary>
        double IMABridgeScenery.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABridgeScenery)this).S;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).S;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// SpeedLimit is stored and validated by the inherited implementation; this member only
        /// adds marshalling, the flag and the IsValid guard.
        /// </summary>
        double IMABridgeScenery.SpeedLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABridgeScenery)this).SpeedLimit;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).SpeedLimit;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = delegate(double d)
                    {
                        ((IMABridgeScenery)this).SpeedLimit = d;
                    };
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).SpeedLimit = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns the internal scenery type enum from the base implementation rather than the
        /// EnvironmentSectionTypes value checked in the constructor.
        /// </summary>
        SceneryTypesInternal IMABridgeScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<SceneryTypesInternal> call = delegate()
                    {
                        return ((IMABridgeScenery)this).Type;
                    };
                    return m_STAInvoker.Call<SceneryTypesInternal>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSceneryInternal)this).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// AddAlias uses the two-type wrapper, which takes the property name and returns bool. The
        /// result is taken inside the flag scope and returned after the scope is disposed.
        /// </summary>
        bool IMABridgeScenery.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> call = delegate(string name)
                {
                    return ((IMABridgeScenery)this).AddAlias(name);
                };
                return m_STAInvoker.Call<bool, string>(call, PropertyName);
            }
            bool result;
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    result = ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
            return result;
        }

        #endregion

    }
}
