/*
 * Exposes a V2X signal group to COM automation by wrapping an IV2XSignalGroup together with a
 * signals collection built from the same group. Every COM member follows one pattern: marshal onto
 * the STA thread through STAInvoker when needed, enter an AutomationFlag scope, refuse work once
 * the wrapper is invalid, and delegate through the internal interface view. The public Name and
 * Description setters write to the wrapped group and read the value back to detect a change the
 * group did not take. DisableElement invalidates the signals collection together with this
 * wrapper, so the children stop answering when the group does.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAV2XSignalGroup))]
    [ClassInterface(ClassInterfaceType.None)]
    public class V2XSignalGroupAutomation : AliasElement, IMAV2XSignalGroup, IV2XSignalGroupInternal, IBaseAliasElementInternal
    {
        #region attributes

        /// <summary>
        /// Collection wrapper for the group's signals, created once in the constructor; Signals
        /// hands out this same object on every call.
        /// </summary>
        private IV2XSignalsInternal signals;
        /// <summary>
        /// The wrapped group that Name, Description and ID read from; cleared by DisableElement.
        /// </summary>
        private IV2XSignalGroup encapsulatedObject;
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region construnctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="element">Element to encapsulate.</param>
        public V2XSignalGroupAutomation(IV2XSignalGroup element)
            : base(element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            //create neccessary properties    
            encapsulatedObject = element;
            // The signals collection is built from the same element, so both wrappers view one
            // group.
            signals = new V2XSignalsAutomation(element);
        }

        #endregion
        #region Overrides
        /// <summary>
        /// Disables the signal group element and its signals.
        /// </summary>
        protected override void DisableElement()
        {
            ((V2XSignalsAutomation)signals).IsValid = false;
            // The signals collection has just been marked invalid, so its COM members refuse calls
            // together with this group's; the cast relies on signals still holding the
            // V2XSignalsAutomation made in the constructor.
            encapsulatedObject = null;

            base.DisableElement();
        }
        #endregion
        #region interface implementation

        /// <summary>
        /// Gets the signals of the signal group.
        /// </summary>
        public IV2XSignalsInternal Signals
        {
            get
            {
                return signals;
            }
        }

        /// <summary>
        /// Unique ID of the element.
        /// </summary>
        public int ID
        {
            // Read straight from the wrapped group; there is no setter, so the ID cannot be
            // changed through automation.
            get { return encapsulatedObject.ID; }
        }

        /// <summary>
        /// Gets or sets the name of the signal group.
        /// </summary>
        [DataPropertyName]
        public string Name
        {
            get { return encapsulatedObject.Name; }
            set
            {
                // Assigning the current name is a no-op, which keeps the read-back check below
                // from mistaking an unchanged name for a refused one.
                if (value != Name)
                {
                    string oldname = Name;
                    encapsulatedObject.Name = value;
                    // The group itself decides whether to accept the new name; if it still reports
                    // the old name after the write, the name was not taken and the caller gets a
                    // COMException. For example, if renaming group "A" to "B" is refused because
                    // "B" already exists, the group keeps "A" and the setter throws.
                    if (Name == oldname)
                    {
                        throw new COMException("Signal group names must be unique within a junction.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the signal group.
        /// </summary>
        [DataPropertyName]
        public string Description
        {
            get { return encapsulatedObject.Description; }
            set
            {
                encapsulatedObject.Description = value;
                // Unlike Name, there is no early exit for an unchanged value; the write always
                // happens, and a read-back that differs from the requested text raises
                // ArgumentOutOfRangeException.
                if (EncapsulatedObject.Description != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        /// <summary>
        /// Gets or sets the underlying V2X signal group.
        /// </summary>
        public IV2XSignalGroup EncapsulatedObject
        {
            get
            {
                return encapsulatedObject;
            }
            set
            {
                if (!ReferenceEquals(encapsulatedObject, value))
                {
                    encapsulatedObject = value;
                }
            }
        }
        string IMAV2XSignalGroup.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters the same COM member, so the replayed call repeats the
                    // thread and validity checks on the STA thread.
                    STAInvoker.STACallWrapper<string> callWrapper = () => ((IMAV2XSignalGroup)this).Description;

                    return m_STAInvoker.Call(callWrapper);
                }
                // The AutomationFlag scope wraps the work and is disposed when the using block
                // ends, also on exceptions.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IV2XSignalGroupInternal)this).Description;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // A setter has no result, so the void wrapper is used and the method returns
                    // right after the marshalled call.
                    STAInvoker.STACallWrapperVoid<string> callWrapper = newValue => ((IMAV2XSignalGroup)this).Description = newValue;

                    m_STAInvoker.Call(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IV2XSignalGroupInternal)this).Description = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// COM exposes the ID as read-only, matching the public ID property.
        /// </summary>
        int IMAV2XSignalGroup.ID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> callWrapper = () => ((IMAV2XSignalGroup)this).ID;

                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IV2XSignalGroupInternal)this).ID;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        string IMAV2XSignalGroup.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = () => ((IMAV2XSignalGroup)this).Name;

                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IV2XSignalGroupInternal)this).Name;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> callWrapper = newValue => ((IMAV2XSignalGroup)this).Name = newValue;

                    m_STAInvoker.Call(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IV2XSignalGroupInternal)this).Name = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        IMAV2XSignals IMAV2XSignalGroup.Signals
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAV2XSignals> callWrapper = () => ((IMAV2XSignalGroup)this).Signals;

                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The internal view returns IV2XSignalsInternal; the cast to IMAV2XSignals
                        // expects the stored collection object to implement the COM interface as
                        // well and throws InvalidCastException if it does not.
                        return (IMAV2XSignals)((IV2XSignalGroupInternal)this).Signals;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Adds an alias to the property with the name PropertyName.
        /// </summary>
        /// <param name="PropertyName"> Valid Property Name.</param>
        /// <returns>Returns true if adding alias was successful.</returns>
        bool IMAV2XSignalGroup.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Method-group form: the replayed call is this same AddAlias, with PropertyName
                // passed through as its argument.
                STAInvoker.STACallWrapper<bool, string> callWrapper = ((IMAV2XSignalGroup)this).AddAlias;
                return m_STAInvoker.Call(callWrapper, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Alias handling is done by the internal alias interface; this member only
                    // adds thread marshalling, the automation flag and the validity check.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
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
