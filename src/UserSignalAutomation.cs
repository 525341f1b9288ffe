/*
 * Wraps a single user signal for COM automation, exposing its alias, comment, index and value. The
 * public properties pass straight through to the wrapped model object with no checks. The explicit
 * IMAUserSignal members are the COM entry points. Each one re-issues itself through the STA
 * invoker when called from the wrong thread. Otherwise it holds an automation flag, rejects the
 * call with COMException if the element is no longer valid, and forwards to the
 * IUserSignalInternal view. UserSignalsAutomation creates these wrappers and marks them invalid
 * when their signals leave its list.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(Automation.IMAUserSignal))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class UserSignalAutomation : ValidElement, Automation.IMAUserSignal, IUserSignalInternal
    {
        /// <summary>
        /// Each instance has its own invoker, which decides whether a COM call must be re-issued
        /// through it before it touches the model.
        /// </summary>
        private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();
        /// <summary>
        /// The wrapped model signal; the constructor sets it and DisableElement clears it.
        /// </summary>
        private UserSignal encapsulatedObject;

        /// <summary>
        /// Initializes a new instance of the UserSignalAutomation class.
        /// </summary>
        /// <param name="userSignal">encapsulated user signal</param>
        public UserSignalAutomation(UserSignal userSignal)
        {
            // A null signal throws ArgumentNullException, so a constructed wrapper always starts
            // with a model object.
            if (userSignal == null) throw new ArgumentNullException("UserSignal");

            this.encapsulatedObject = userSignal;
        }
        protected override void DisableElement()
        {
            // The model reference is cleared. The public properties dereference it without a null
            // check, so calling them afterwards throws NullReferenceException.
            encapsulatedObject = null;
        }

        public string Alias
        {
            get { return encapsulatedObject.Alias; }
            set { encapsulatedObject.Alias = value; }
        }

        /// <summary>
        /// get/set Comment
        /// </summary>
        public string Comment
        {
            get { return encapsulatedObject.Comment; }
            set { encapsulatedObject.Comment = value; }
        }

        /// <summary>
        /// get Index
        /// </summary>
        public int Index
        {
            // The index comes from the model and cannot be set through this wrapper;
            // IMAUserSignal.Index below also has only a getter.
            get { return encapsulatedObject.Index; }
        }

        /// <summary>
        /// get/set Value
        /// </summary>
        public double Value
        {
            get { return encapsulatedObject.Value; }
            set { encapsulatedObject.Value = value; }
        }

        #region IMAUserSignal Members

        /// <summary>
        /// This is the COM entry point for the alias; all IMAUserSignal members below repeat the
        /// same dispatch pattern.
        /// </summary>
        string Automation.IMAUserSignal.Alias
        {
            get
            {
                // From another thread, the lambda calls this same interface property through the
                // invoker. The repeated call runs with InvokeRequired false and reaches the else
                // branch.
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<string> d = () => { return ((Automation.IMAUserSignal)this).Alias; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    // The using block releases the automation flag on every exit, including the
                    // invalid-object exception.
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        // A wrapper that has been marked invalid reports COMException to the
                        // client rather than touching its model.
                        if (IsValid == true)
                        {
                            // The value is read through the IUserSignalInternal view that this
                            // class implements, and is not taken from the model field here.
                            return ((Automation.Internal.IUserSignalInternal)this).Alias;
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
                    // invoker's thread assigns the same string.
                    Common.Automation.STAInvoker.STACallWrapperVoid<string> d = (p_Alias1) => ((Automation.IMAUserSignal)this).Alias = p_Alias1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IUserSignalInternal)this).Alias = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        string Automation.IMAUserSignal.Comment
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<string> d = () => { return ((Automation.IMAUserSignal)this).Comment; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            return ((Automation.Internal.IUserSignalInternal)this).Comment;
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
                    Common.Automation.STAInvoker.STACallWrapperVoid<string> d = (p_Comment1) => ((Automation.IMAUserSignal)this).Comment = p_Comment1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IUserSignalInternal)this).Comment = value;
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
        /// Index exposes only a getter, which matches the read-only public property.
        /// </summary>
        int Automation.IMAUserSignal.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<int> d = () => { return ((Automation.IMAUserSignal)this).Index; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            return ((Automation.Internal.IUserSignalInternal)this).Index;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double Automation.IMAUserSignal.Value
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> d = () => { return ((Automation.IMAUserSignal)this).Value; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            return ((Automation.Internal.IUserSignalInternal)this).Value;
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
                    // The new value is marshalled in the same way as in the other setters. It then
                    // reaches the model unchanged, with no range check.
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> d = (p_Value1) => ((Automation.IMAUserSignal)this).Value = p_Value1;
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            ((Automation.Internal.IUserSignalInternal)this).Value = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        #endregion
    }
}
