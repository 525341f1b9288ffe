/*
 * Exposes an ESBuildingLine to COM automation clients as IMABuildings. The public properties read
 * and write the distance to road, initial offset, interval and enabled flag directly on the
 * wrapped line. They upcast to the model type that declares each member and read numeric values
 * back to detect a rejected value. The explicit IMABuildings members marshal through the
 * STAInvoker when required. Otherwise they open an AutomationFlag scope, check IsValid and forward
 * through internal interfaces to those public properties. DisableElement drops the typed reference
 * before the base class disables the element.
 */
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using ESBuildingLine = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESBuildingLine;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// No class interface is generated, so IMABuildings is the interface COM clients see by
    /// default.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMABuildings))]
    [ClassInterface(ClassInterfaceType.None)]
    public class BuildingsAutomation : AliasElement, IMABuildings, IBuildingsInternal, IConstantRepititionBasedSceneryInternal, IEnabledBasedSceneryInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Each instance owns its own invoker, and every explicit IMABuildings member checks it
        /// first.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Typed reference to the wrapped building line, kept alongside the object handed to
        /// AliasElement; DisableElement sets it to null.
        /// </summary>
        private ESBuildingLine encapsulatedObject;

        /// <summary>
        /// base(buildings) runs before the null check, so a null argument reaches AliasElement
        /// before ArgumentNullException is thrown here.
        /// </summary>
        public BuildingsAutomation(ESBuildingLine buildings)
            : base(buildings)
        {
            if (buildings == null)
            {
                throw new System.ArgumentNullException("buildings");
            }
            this.encapsulatedObject = buildings;
        } // BuildingsAutomation()

        /// <summary>
        /// Clears the typed reference first and then lets the base class complete its own
        /// disabling.
        /// </summary>
        protected override void DisableElement()
        {
            this.encapsulatedObject = null;
            base.DisableElement();
        }


        /// <summary>
        /// The property is named Distance, but it is tagged DistanceToRoad, matching the
        /// ESCustomItem member it reads and writes.
        /// </summary>
        [DataPropertyName("DistanceToRoad")]
        public double Distance
        {
            get
            {
                return ((ESCustomItem)this.encapsulatedObject).DistanceToRoad;
            }
            set
            {
                ((ESCustomItem)this.encapsulatedObject).DistanceToRoad = value;
                // Read-back check: if the model stored a different distance than requested, beyond
                // MinimalDoubleValue, ArgumentOutOfRangeException is thrown, and the stored value
                // is left as the model set it.
                if (System.Math.Abs(((ESCustomItem)this.encapsulatedObject).DistanceToRoad - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new System.ArgumentOutOfRangeException("Distance to road out of range.");
                }
            }
        }

        /// <summary>
        /// Offset is tagged InitialOffset and is read through ESInterval, the type that declares
        /// InitialOffset.
        /// </summary>
        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get
            {
                return ((ESInterval)this.encapsulatedObject).InitialOffset;
            }
            set
            {
                ((ESInterval)this.encapsulatedObject).InitialOffset = value;
                // A requested offset that the model does not keep within MinimalDoubleValue raises
                // ArgumentOutOfRangeException after the write has already happened.
                if (System.Math.Abs(((ESInterval)this.encapsulatedObject).InitialOffset - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new System.ArgumentOutOfRangeException("Initial offset out of range.");
                }
            }
        }

        [DataPropertyName("Interval")]
        public double Interval
        {
            get
            {
                return ((ESInterval)this.encapsulatedObject).Interval;
            }
            set
            {
                ((ESInterval)this.encapsulatedObject).Interval = value;
                // The same write-then-compare rule applies to Interval; for example, asking for 10
                // when 8 is stored gives a difference of 2 and throws.
                if (System.Math.Abs(((ESInterval)this.encapsulatedObject).Interval - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new System.ArgumentOutOfRangeException("Interval out of range.");
                }
            }
        }

        /// <summary>
        /// Enabled has no read-back check; any bool is written straight to ESBaseItem.
        /// </summary>
        [DataPropertyName("Enabled")]
        public bool Enabled
        {
            get
            {
                return ((ESBaseItem)this.encapsulatedObject).Enabled;
            }
            set
            {
                ((ESBaseItem)this.encapsulatedObject).Enabled = value;
            }
        }

        #region IMABuildings Members

        /// <summary>
        /// The explicit Distance forwards through IConstantRepititionBasedSceneryInternal, which
        /// maps to the public Distance above, so its range check reaches COM callers.
        /// </summary>
        double IMABuildings.Distance
        {
            get
            {
                // The delegate re-enters this same member through the invoker, so the value is
                // read by the direct branch below.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABuildings)this).Distance;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                // The flag scope is disposed whether the property returns or the COMException is
                // thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Distance;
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
                        ((IMABuildings)this).Distance = d;
                    };
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Distance = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Enabled forwards through IEnabledBasedSceneryInternal to the public Enabled above.
        /// </summary>
        bool IMABuildings.Enabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = delegate()
                    {
                        return ((IMABuildings)this).Enabled;
                    };
                    return m_STAInvoker.Call<bool>(call);
                }
                bool result;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        result = ((IEnabledBasedSceneryInternal)this).Enabled;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
                return result;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The bool is passed as the delegate argument so the marshalled call sets the
                    // caller's value.
                    STAInvoker.STACallWrapperVoid<bool> call = delegate(bool b)
                    {
                        ((IMABuildings)this).Enabled = b;
                    };
                    m_STAInvoker.Call<bool>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IEnabledBasedSceneryInternal)this).Enabled = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Interval forwards to the public Interval through
        /// IConstantRepititionBasedSceneryInternal, so its read-back check applies.
        /// </summary>
        double IMABuildings.Interval
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABuildings)this).Interval;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Interval;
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
                        ((IMABuildings)this).Interval = d;
                    };
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Interval = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Offset forwards to the public Offset, which writes ESInterval.InitialOffset.
        /// </summary>
        double IMABuildings.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = delegate()
                    {
                        return ((IMABuildings)this).Offset;
                    };
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IConstantRepititionBasedSceneryInternal)this).Offset;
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
                        ((IMABuildings)this).Offset = d;
                    };
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IConstantRepititionBasedSceneryInternal)this).Offset = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// AddAlias is not implemented in this class, so the IBaseAliasElementInternal call reaches
        /// the inherited implementation; its bool result is returned after the flag scope closes.
        /// </summary>
        bool IMABuildings.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> call = delegate(string name)
                {
                    return ((IMABuildings)this).AddAlias(name);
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

    } // BuildingsAutomation

} // torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
