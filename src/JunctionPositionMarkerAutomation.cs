/*
 * Exposes a junction position marker to COM clients through IMAJunctionPositionMarker. Every COM
 * member follows one pattern. If the instance's STA invoker reports that a call is required, the
 * member wraps itself in a delegate and hands it to the invoker. Otherwise it opens an
 * AutomationFlag scope, checks IsValid, and then forwards to the internal implementation or throws
 * a COMException. The constructor builds a child reference point over the same marker object.
 * Position hands that point out, and DisableElement invalidates it together with this object.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(Automation.IMAJunctionPositionMarker))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionPositionMarkerAutomation : PositionMarkerBase, Automation.IMAJunctionPositionMarker, Automation.Internal.IJunctionPositionMarkerInternal
    {
        /// <summary>
        /// Child wrapper built once in the constructor over the same marker that is passed to the
        /// base class, so coordinates edited through it and properties edited through this object
        /// land on one data object. It is never reassigned, so every Position read returns this
        /// same instance.
        /// </summary>
        private JunctionReferencePointBasicAutomation point;
        #region IMAJunctionPositionMarker Members

        #region IAliasElementAutomation (NEW) Members

        /// <summary>
        /// Dispose the object without updating its property values
        /// </summary>
        protected override void DisableElement()
        {
            // Marking the child invalid makes its guarded COM members throw a COMException from
            // then on. Clients still holding the point from Position therefore stop working with
            // it once this marker is disabled.
            point.IsValid = false;
 	        base.DisableElement();
        }

        #endregion

        #region IMAJunctionPositionMarker (NEW) Members

        string Automation.IMAJunctionPositionMarker.Description
        {
            get
            {
                // When the invoker reports that a call is required, the getter wraps itself in a
                // delegate and returns whatever the invoker's Call yields. The wrap goes through
                // the interface cast, so this same explicit member runs again, and the IsValid
                // check happens inside that re-entered call.
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<string> deleg = () => ((Automation.IMAJunctionPositionMarker)this).Description;
                    return m_STAInvoker.Call(deleg);
                }
                // The flag exists for the whole access and is disposed by the using block even
                // when the invalid-object COMException leaves it.
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Delegates to the IPositionMarkerInternal implementation; this member
                        // only adds the thread hand-off, the flag scope and the validity check
                        // around it.
                        return ((Automation.Internal.IPositionMarkerInternal)this).Description;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use the void wrapper and pass the value as the delegate argument.
                    // The invoker runs the delegate, and this call returns without touching the
                    // data on the current thread.
                    Common.Automation.STAInvoker.STACallWrapperVoid<string> deleg = (string v) => { ((Automation.IMAJunctionPositionMarker)this).Description = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((Automation.Internal.IPositionMarkerInternal)this).Description = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        int Automation.IMAJunctionPositionMarker.ID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<int> deleg = () => ((Automation.IMAJunctionPositionMarker)this).ID;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((Automation.Internal.IPositionMarkerInternal)this).ID;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<int> deleg = (int v) => { ((Automation.IMAJunctionPositionMarker)this).ID = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The ID goes to the internal implementation unchanged; this layer checks
                    // neither its range nor whether another marker already uses it.
                    if (IsValid)
                    {
                        ((Automation.Internal.IPositionMarkerInternal)this).ID = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        string Automation.IMAJunctionPositionMarker.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<string> deleg = () => ((Automation.IMAJunctionPositionMarker)this).Name;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((Automation.Internal.IPositionMarkerInternal)this).Name;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<string> deleg = (string v) => { ((Automation.IMAJunctionPositionMarker)this).Name = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Name is forwarded as given, including null or empty strings; any checking is
                    // left to the internal implementation.
                    if (IsValid)
                    {
                        ((Automation.Internal.IPositionMarkerInternal)this).Name = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Read-only for COM clients because there is no setter. A client moves the marker by
        /// setting X and Y on the returned point, which write the marker's absolute coordinates.
        /// </summary>
        Automation.IMAJunctionReferencePointBasic Automation.IMAJunctionPositionMarker.Position
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<Automation.IMAJunctionReferencePointBasic> deleg = () => ((Automation.IMAJunctionPositionMarker)this).Position;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The cast from the internal interface to the COM interface succeeds
                        // because the field holds a JunctionReferencePointBasicAutomation, which
                        // implements both.
                        return (Automation.IMAJunctionReferencePointBasic)((Automation.Internal.IJunctionPositionMarkerInternal)this).Position;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "0#")]
        bool Automation.IMAJunctionPositionMarker.AddAlias(string PropertyName)
        {
            // Returns the bool from the inherited IBaseAliasElementInternal.AddAlias for the given
            // property name. On the invoker path the name travels as the delegate argument, and
            // the result comes back through Call.
            if (m_STAInvoker.InvokeRequired)
            {
                Common.Automation.STAInvoker.STACallWrapper<bool, string> deleg = (string p) => ((Automation.IMAJunctionPositionMarker)this).AddAlias(p);
                return m_STAInvoker.Call(deleg, PropertyName);
            }

            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        #endregion

        #endregion
        /// <summary>
        /// Each instance has its own invoker. As a field initializer it is created before the base
        /// constructor runs, so it exists before any member of this class can be called.
        /// </summary>
        Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

        public JunctionPositionMarkerAutomation(ScenarioManagement.ScenarioAccess.Data.Road.JunctionPositionMarker marker)
            : base(marker)
        {
            // This check runs only after base(marker) has received the argument, so a null marker
            // reaches the base constructor first. Here it also keeps the child point from being
            // built over null.
            if (marker == null)
                throw new ArgumentNullException("marker");
            point = new JunctionReferencePointBasicAutomation(marker);
        }

        /// <summary>
        /// In-process accessor that returns the child point without the thread hand-off or validity
        /// check of the COM Position member.
        /// </summary>
        public Automation.Internal.IJunctionReferencePointBasicInternal Position
        {
            get { return point; }
        }
    }
}
