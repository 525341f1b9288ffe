/*
 * Exposes the absolute X and Y of a JunctionPositionMarker to COM clients as a reference point.
 * The public X and Y read and write AbsoluteX and AbsoluteY with no checks. The explicit
 * IMAJunctionReferencePointBasic members wrap them with the STA invoker hand-off, an
 * AutomationFlag scope and an IsValid check. JunctionPositionMarkerAutomation creates one instance
 * over its own marker and marks it invalid when it is disabled itself, so both objects edit the
 * same marker.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(Automation.IMAJunctionReferencePointBasic))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionReferencePointBasicAutomation : AliasElement, Automation.IMAJunctionReferencePointBasic, Automation.Internal.IJunctionReferencePointBasicInternal
    {
        #region encapsulated object
        /// <summary>
        /// The same marker the owning position marker wraps. It is set in the constructor and
        /// cleared only by DisableElement.
        /// </summary>
        ScenarioManagement.ScenarioAccess.Data.Road.JunctionPositionMarker encapsulatedObject;

        #region AliasElement Members

        /// <summary>
        /// Dispose the object without updating its property values
        /// </summary>
        protected override void DisableElement()
        {
            // After this, the public X and Y would throw a NullReferenceException; the interface
            // members check IsValid before calling them.
            this.encapsulatedObject = null;
            base.DisableElement();
        }

        #endregion

        #region Automation.IMAJunctionReferencePointBasic Members

        #region IReferencePointXBasedAutomation Members

        /// <summary>
        /// Reads and writes AbsoluteX directly, without a validity check and without the read-back
        /// comparison used by the slope setters of the full reference point.
        /// </summary>
        public double X
        {
            get { return encapsulatedObject.AbsoluteX; }
            set { encapsulatedObject.AbsoluteX = value; }
        }

        double Automation.IMAJunctionReferencePointBasic.X
        {
            get
            {
                // On the invoker path the delegate re-enters this explicit member through the
                // interface cast, and the invoker's result is returned.
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> deleg = () => ((Automation.IMAJunctionReferencePointBasic)this).X;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return X;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> deleg = (double v) => { ((Automation.IMAJunctionReferencePointBasic)this).X = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Assigns through the public X, so the marker's AbsoluteX setter decides
                        // what is stored, and no read-back check follows.
                        X = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region IReferencePointYBasedAutomation Members

        /// <summary>
        /// Same direct mapping as X, here onto AbsoluteY.
        /// </summary>
        public double Y
        {
            get { return encapsulatedObject.AbsoluteY; }
            set { encapsulatedObject.AbsoluteY = value; }
        }

        double Automation.IMAJunctionReferencePointBasic.Y
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> deleg = () => ((Automation.IMAJunctionReferencePointBasic)this).Y;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return Y;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> deleg = (double v) => { ((Automation.IMAJunctionReferencePointBasic)this).Y = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // As with X, the marker's AbsoluteY setter determines the stored value;
                        // nothing here compares it with what was given.
                        Y = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #endregion

        #endregion
        /// <summary>
        /// A per-instance invoker created by a field initializer, which runs before the base
        /// constructor.
        /// </summary>
        Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

        public JunctionReferencePointBasicAutomation(ScenarioManagement.ScenarioAccess.Data.Road.JunctionPositionMarker marker)
            : base(marker)
        {
            // Runs after base(marker) has received the argument, so a null marker reaches the base
            // constructor first.
            if (marker == null)
                throw new ArgumentNullException("marker");
            this.encapsulatedObject = marker;
        }
    }
}
