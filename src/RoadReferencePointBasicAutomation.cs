/*
 * Exposes a road position marker to COM automation clients through the same
 * IMARoadReferencePointBasic interface as the Point-based wrapper, but here S and D map one to one
 * onto the marker's own S and D values. Every interface member checks the per-instance STAInvoker
 * first and, when a move is needed, passes it a delegate that calls the same member again. On the
 * direct path it opens an AutomationFlag scope, rejects invalid objects with a COMException, and
 * forwards to the public S or D property or to the base AddAlias. DisableElement clears the
 * wrapped marker, after which the public properties cannot be used.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using D4 = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec;
using torneTec.Common.Automation;
using torneTec.ModelDesk.Shared;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.Common;


#pragma warning disable IDE0022
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represent a point on the road what uses s and d values.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMARoadReferencePointBasic))]
    [ComVisible(true)]
    public class RoadReferencePointBasicAutomation : AliasElement, IMARoadReferencePointBasic, IRoadReferencePointBasicInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Per-instance invoker consulted at the start of each interface member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Automation interface declarations

        /// <summary>
        /// Lateral offset for automation clients, forwarded to the public D property and so to the
        /// marker's D.
        /// </summary>
        double IMARoadReferencePointBasic.D
        {
            get
            {
                // If the invoker asks for the call to be moved, the same getter runs again through
                // the delegate and its value is returned.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> dlg = delegate()
                    {
                        return ((IMARoadReferencePointBasic)this).D;
                    };
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    // The using block ends the AutomationFlag scope on both the normal path and
                    // the exception path.
                    using (new AutomationFlag(true))
                    {
                        // Validity is checked on every call, so a wrapper that has been
                        // invalidated fails with a COMException instead of touching the marker.
                        if (IsValid)
                            return ((IRoadReferencePointBasicInternal)this).D;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The value is passed as the delegate argument so the re-entered setter writes
                    // what the caller supplied.
                    STAInvoker.STACallWrapperVoid<double> dlg = delegate(double value2)
                    {
                        ((IMARoadReferencePointBasic)this).D = value2;
                    };
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IRoadReferencePointBasicInternal)this).D = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Longitudinal position for automation clients, forwarded to the public S property and so
        /// to the marker's S.
        /// </summary>
        double IMARoadReferencePointBasic.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> dlg = delegate()
                    {
                        return ((IMARoadReferencePointBasic)this).S;
                    };
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IRoadReferencePointBasicInternal)this).S;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> dlg = delegate(double value2)
                    {
                        ((IMARoadReferencePointBasic)this).S = value2;
                    };
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IRoadReferencePointBasicInternal)this).S = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Adds an alias for the given property name by delegating to the base class's
        /// IBaseAliasElementInternal implementation, returning its bool result unchanged.
        /// </summary>
        bool IMARoadReferencePointBasic.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> dlg = delegate(string str)
                {
                    return ((IMARoadReferencePointBasic)this).AddAlias(str);
                };
                return m_STAInvoker.Call(dlg, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Marker wrapped by this object; assigned in the constructor and set to null by
        /// DisableElement.
        /// </summary>
        private D4.RoadPositionMarker encapsulatedObject;

        /// <summary>
        /// The base constructor gets the marker first, so the ArgumentNullException below is raised
        /// only after the base has run with the argument.
        /// </summary>
        public RoadReferencePointBasicAutomation(D4.RoadPositionMarker marker)
            : base(marker)
        {
            if (marker == null)
            {
                throw new ArgumentNullException("marker");
            }

            encapsulatedObject = marker;
        }

        #region Overrides

        /// <summary>
        /// Drops the marker reference before running the base disable logic, so direct calls to S
        /// or D after this would fail on null.
        /// </summary>
        protected override void DisableElement()
        {
            encapsulatedObject = null;
            base.DisableElement();
        }

        #endregion Overrides

        #region Properties

        /// <summary>
        /// Unlike the Point-based wrapper, no coordinate swap happens here: S reads and writes the
        /// marker's S directly.
        /// </summary>
        [DataPropertyName("S")]
        public double S
        {
            get { return encapsulatedObject.S; }
            set { encapsulatedObject.S = value; }
        }

        /// <summary>
        /// D reads and writes the marker's D directly, with the attribute naming the same data
        /// property.
        /// </summary>
        [DataPropertyName("D")]
        public double D
        {
            get { return encapsulatedObject.D; }
            set { encapsulatedObject.D = value; }
        }

        #endregion Properties
    }
}
#pragma warning restore IDE0022
