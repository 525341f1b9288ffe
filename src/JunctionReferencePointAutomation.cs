/*
 * Wraps a JunctionPosition for COM clients, exposing its lateral slope, height slope and Z as
 * AngleX, AngleY and Z. Each value has a public property that reads and writes the wrapped object
 * directly. Each also has an explicit IMAJunctionReferencePoint member that adds the STA invoker
 * hand-off, an AutomationFlag scope and an IsValid check before calling that public property. The
 * two slope setters read the value back after writing and throw when the wrapped object stored
 * something else; Z has no such check. DisableElement drops the reference to the wrapped object.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(Automation.IMAJunctionReferencePoint))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionReferencePointAutomation : AliasElement, Automation.IMAJunctionReferencePoint, Automation.Internal.IJunctionReferencePointInternal
    {
        #region encapsulated object
        /// <summary>
        /// Set once in the constructor to a non-null object and cleared only by DisableElement. The
        /// public properties dereference it without a null check, so using them after disabling
        /// throws a NullReferenceException.
        /// </summary>
        ScenarioManagement.ScenarioAccess.Data.Road.JunctionPosition encapsulatedObject;

        #region AliasElement Members

        /// <summary>
        /// Dispose the object without updating its property values
        /// </summary>
        protected override void DisableElement()
        {
            // The reference is dropped before the base teardown runs, so no member of this class
            // reaches the scenario data afterwards.
            this.encapsulatedObject = null;
            base.DisableElement();
        }

        #endregion

        #region Automation.IMAJunctionReferencePoint Members

        #region IReferencePointAngleXBasedAutomation Members
        /// <summary>
        /// The attribute ties AngleX to the wrapped object's LateralSlope, which the getter and
        /// setter read and write.
        /// </summary>
        [DataPropertyName("LateralSlope")]
        public double AngleX
        {
            get 
            {
                return encapsulatedObject.LateralSlope; 
            }
            set 
            {
                encapsulatedObject.LateralSlope = value;
                // The wrapped object's setter may store a value other than the one given, so the
                // value is read back and compared within MinimalDoubleValue. For example, with a
                // tolerance of 1e-9, writing 0.05 and reading back 0.05 passes. If 0.03 is read
                // back instead, the difference of 0.02 exceeds the tolerance and
                // ArgumentOutOfRangeException is thrown, and the stored 0.03 stays because nothing
                // is restored.
                if ((Math.Abs(encapsulatedObject.LateralSlope - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        double Automation.IMAJunctionReferencePoint.AngleX
        {
            get
            {
                // On the invoker path the delegate re-enters this explicit member through the
                // interface cast, and the invoker's result is returned unchanged.
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> deleg = () => ((Automation.IMAJunctionReferencePoint)this).AngleX;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Calls the public AngleX, so both entry points share one read path and,
                        // in the setter, one read-back check.
                        return this.AngleX;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> deleg = (double v) => { ((Automation.IMAJunctionReferencePoint)this).AngleX = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // An ArgumentOutOfRangeException from the read-back check propagates out
                        // of the using block, which still disposes the flag.
                        this.AngleX = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
        #endregion

        #region IReferencePointAngleYBasedAutomation Members
        /// <summary>
        /// The attribute ties AngleY to HeightSlope, which gets the same write, read back and
        /// compare treatment as LateralSlope.
        /// </summary>
        [DataPropertyName("HeightSlope")]
        public double AngleY
        {
            get 
            {
                return encapsulatedObject.HeightSlope; 
            }
            set 
            {
                encapsulatedObject.HeightSlope = value;
                // For example, writing -0.02 passes when the object keeps -0.02. A stored value
                // off by more than MinimalDoubleValue throws, and that stored value is left in
                // place.
                if ((Math.Abs(encapsulatedObject.HeightSlope - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue))
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        double Automation.IMAJunctionReferencePoint.AngleY
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> deleg = () => ((Automation.IMAJunctionReferencePoint)this).AngleY;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return this.AngleY;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> deleg = (double v) => { ((Automation.IMAJunctionReferencePoint)this).AngleY = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        this.AngleY = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region IReferencePointZBasedAutomation Members
        /// <summary>
        /// Z is passed straight through with no read-back check, so if the wrapped object alters
        /// the value, the caller is not told.
        /// </summary>
        [DataPropertyName("Z")]
        public double Z
        {
            get { return encapsulatedObject.Z; }
            set { encapsulatedObject.Z = value; }
        }

        double Automation.IMAJunctionReferencePoint.Z
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<double> deleg = () => ((Automation.IMAJunctionReferencePoint)this).Z;
                    return m_STAInvoker.Call(deleg);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return this.Z;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapperVoid<double> deleg = (double v) => { ((Automation.IMAJunctionReferencePoint)this).Z = v; };
                    m_STAInvoker.Call(deleg, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Goes through the public Z, so the stored value is whatever the wrapped
                        // object's Z setter keeps.
                        this.Z = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region IMAAliasElement Members

        /// <summary>
        /// Returns the result of the inherited IBaseAliasElementInternal.AddAlias for the property
        /// name. When marshaled, the name is passed as the delegate argument and the bool comes
        /// back through the invoker.
        /// </summary>
        bool Automation.IMAJunctionReferencePoint.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                Common.Automation.STAInvoker.STACallWrapper<bool, string> deleg = (string p) => ((Automation.IMAJunctionReferencePoint)this).AddAlias(p);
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

        #endregion

        /// <summary>
        /// A per-instance invoker. As a field initializer it is created before the base constructor
        /// runs, so it exists before any member can be called.
        /// </summary>
        Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

        public JunctionReferencePointAutomation(ScenarioManagement.ScenarioAccess.Data.Road.JunctionPosition junctionPosition)
            : base(junctionPosition)
        {
            // This check runs only after base(junctionPosition) has received the argument, so a
            // null value reaches the base constructor first.
            if (junctionPosition == null)
                throw new ArgumentNullException("junctionPosition");
            // After this point the field is non-null until DisableElement clears it.
            this.encapsulatedObject = junctionPosition;
        }
    }
}
