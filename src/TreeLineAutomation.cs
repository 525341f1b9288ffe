/*
 * Wraps a road tree line for COM automation, exposing its distance to the road, initial offset,
 * interval and enabled flag. The public properties read and write the wrapped model object
 * directly. The double setters read the value back and throw ArgumentOutOfRangeException when the
 * stored value differs from the requested one by more than the configured minimal double value.
 * The explicit IMATreeLine members are the COM entry points. Each one re-issues itself through the
 * STA invoker when called from the wrong thread. Otherwise it holds an automation flag, checks
 * IsValid and forwards to an internal interface view of this object.
 */
using System;
using Castor = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(Automation.IMATreeLine))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class TreeLineAutomation : AliasElement, Automation.IMATreeLine, Automation.Internal.ITreeLineInternal
    {
        /// <summary>
        /// The model object that every public property reads and writes; the constructor sets it
        /// once and DisableElement clears it.
        /// </summary>
        private Castor.ESTreeLine encapsulatedObject;
        /// <summary>
        /// Each instance has its own invoker, and every COM member uses it to decide whether the
        /// call must be re-issued through it before it touches the model.
        /// </summary>
        private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

        /// <summary>
        /// A null tree line throws ArgumentNullException; the same instance is also handed to the
        /// base class.
        /// </summary>
        public TreeLineAutomation(Castor.ESTreeLine treeLine)
            : base(treeLine)
        {
            if (treeLine == null) throw new ArgumentNullException("treeLine");
            this.encapsulatedObject = treeLine;
        }

        protected override void DisableElement()
        {
            // The model reference is dropped before the base class does its own disabling. The
            // public properties dereference this field without a null check, so calling them
            // afterwards throws NullReferenceException.
            encapsulatedObject = null;
            base.DisableElement();
        }

        /// <summary>
        /// The attribute carries the model property name DistanceToRoad, which differs from the
        /// automation name Distance.
        /// </summary>
        [DataPropertyName("DistanceToRoad")]
        public double Distance
        {
            get { return encapsulatedObject.DistanceToRoad; }
            set
            {
                // The value is written first and then read back, because the model may keep
                // something other than what was asked, and the check below is what detects that.
                encapsulatedObject.DistanceToRoad = value;
                // The comparison uses a tolerance rather than exact equality, so tiny floating
                // point differences pass. For example, asking for 5.0 while the model keeps 3.0
                // gives a difference of 2.0, which exceeds the tolerance and throws. The model
                // still holds 3.0, because nothing restores the earlier value.
                if (Math.Abs(encapsulatedObject.DistanceToRoad - value) > Castor.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Distance to road out of range.");
                }
            }
        }

        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get { return encapsulatedObject.InitialOffset; }
            set
            {
                // This uses the same write-then-verify scheme as Distance, applied to
                // InitialOffset. A rejected value still leaves the model with whatever it stored.
                encapsulatedObject.InitialOffset = value;
                if (Math.Abs(encapsulatedObject.InitialOffset - value) > Castor.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Initial offset out of range.");
                }
            }
        }

        [DataPropertyName("Interval")]
        public double Interval
        {
            get { return encapsulatedObject.Interval; }
            set
            {
                // Interval uses the same write-then-verify scheme, so a caller that catches the
                // exception must read Interval again to learn the value actually stored.
                encapsulatedObject.Interval = value;
                if (Math.Abs(encapsulatedObject.Interval - value) > Castor.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Interval out of range.");
                }
            }
        }

        [DataPropertyName("Enabled")]
        public bool Enabled
        {
            get { return encapsulatedObject.Enabled; }
            // Unlike the double setters, the flag is passed straight through with no read-back
            // check.
            set { encapsulatedObject.Enabled = value; }
        }

        #region IMATreeLine implementation

        /// <summary>
        /// This is the COM entry point for the distance; every IMATreeLine member below repeats the
        /// same dispatch pattern.
        /// </summary>
        double Automation.IMATreeLine.Distance
        {
            get
            {
                // When the caller is on another thread, the lambda calls this same interface
                // property again through the invoker. The repeated call then arrives with
                // InvokeRequired false and takes the else branch.
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> d = () => { return ((Automation.IMATreeLine)this).Distance; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    // The automation flag is held for the whole call, and the using block releases
                    // it even when the invalid-object exception is thrown.
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        // An element that is no longer valid reports COMException to the COM
                        // client instead of reaching the model.
                        if (IsValid == true)
                        {
                            // The value is read through the
                            // IConstantRepititionBasedSceneryInternal view of this object, which
                            // the distance, interval and offset members all use.
                            return ((Automation.Internal.IConstantRepititionBasedSceneryInternal)this).Distance;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The value is passed as the lambda's argument, so the re-issued setter on the
                    // invoker's thread assigns the same value.
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> d = (p_Distance1) => ((Automation.IMATreeLine)this).Distance = p_Distance1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IConstantRepititionBasedSceneryInternal)this).Distance = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Enabled follows the same dispatch pattern but goes through the
        /// IEnabledBasedSceneryInternal view instead.
        /// </summary>
        bool Automation.IMATreeLine.Enabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<bool> d = () => { return ((Automation.IMATreeLine)this).Enabled; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            return ((Automation.Internal.IEnabledBasedSceneryInternal)this).Enabled;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<bool> d = (p_Enabled1) => ((Automation.IMATreeLine)this).Enabled = p_Enabled1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IEnabledBasedSceneryInternal)this).Enabled = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        double Automation.IMATreeLine.Interval
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> d = () => { return ((Automation.IMATreeLine)this).Interval; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            return ((Automation.Internal.IConstantRepititionBasedSceneryInternal)this).Interval;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> d = (p_Interval1) => ((Automation.IMATreeLine)this).Interval = p_Interval1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IConstantRepititionBasedSceneryInternal)this).Interval = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        double Automation.IMATreeLine.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> d = () => { return ((Automation.IMATreeLine)this).Offset; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            return ((Automation.Internal.IConstantRepititionBasedSceneryInternal)this).Offset;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> d = (p_InitialOffset1) => ((Automation.IMATreeLine)this).Offset = p_InitialOffset1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IConstantRepititionBasedSceneryInternal)this).Offset = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AddAlias adds an alias for the named property. It marshals the string argument in the
        /// same way the setters marshal their values, and returns the bool result of the
        /// IBaseAliasElementInternal implementation unchanged.
        /// </summary>
        bool Automation.IMATreeLine.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                Common.Automation.STAInvoker.STACallWrapper<bool, string> d = (p_PropertyName1) => ((Automation.IMATreeLine)this).AddAlias(p_PropertyName1);
                return m_STAInvoker.Call(d, PropertyName);
            }
            else
            {
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return ((Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        #endregion
    }
}
