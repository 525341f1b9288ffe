/*
 * Wraps a non-generic enumerator so that its Current, MoveNext and Reset follow the same invoker,
 * AutomationFlag and validity pattern as the automation collections. The wrapper counts as valid
 * only while it holds a non-null enumerator; with null, every member throws COMException rather
 * than NullReferenceException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    public class ThreadSafeGenericEnumeratorWrapper : IEnumerator
    {
        private readonly IEnumerator internalEnumerator;

        /// <summary>
        /// Null is accepted here; it makes every later call fail with COMException.
        /// </summary>
        public ThreadSafeGenericEnumeratorWrapper(IEnumerator usedEnumerator)
        {
            internalEnumerator = usedEnumerator;
        }

        /// <summary>
        /// Field initializers run before the constructor body, whatever their order in the source,
        /// so the invoker is ready for the first call.
        /// </summary>
        private STAInvoker staInvoker = new STAInvoker();

        #region IEnumerator methods

        /// <summary>
        /// When InvokeRequired is true, the getter redispatches itself by its exact explicit
        /// interface name; otherwise it reads the wrapped enumerator's Current.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                if (staInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> func =
                            (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, 
                            "System.Collections.IEnumerator.get_Current");
                    return staInvoker.Call<object>(func);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return internalEnumerator.Current;
                        else
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern; the return value is the wrapped enumerator's, false once it has passed the
        /// end.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            if (staInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> func =
                        (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, 
                        "System.Collections.IEnumerator.MoveNext");
                return staInvoker.Call<bool>(func);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return internalEnumerator.MoveNext();
                    else
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Uses the argument-free void wrapper, since Reset takes no value and returns nothing.
        /// </summary>
        void IEnumerator.Reset()
        {
            if (staInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid func =
                        (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, 
                        "System.Collections.IEnumerator.Reset");
                staInvoker.Call(func);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        internalEnumerator.Reset();
                    else
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Only checks for a null enumerator; it does not check the validity of the collection
        /// being enumerated.
        /// </summary>
        private bool IsValid
        {
            get { return internalEnumerator != null; }
        }
    }
}
