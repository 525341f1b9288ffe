/*
 * Exposes one coordinate component of a Spline's coefficient points to automation clients. With
 * UseX true every accessor reads or writes the X of points A, B, C and D; otherwise it uses their
 * Y. The public A–D properties do the work through Get and Set. The explicit IMASplineParameter
 * members wrap them for COM callers: they marshal through the STAInvoker when required, check
 * IsValid, then delegate to the internal interface. AddAlias maps B, C and D onto the matching
 * spline point, and DisableElement drops the spline reference that the public properties
 * dereference without a check.
 */
using System;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <exclude/>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMASplineParameter))]
    public class SplineParameterAutomation : AliasElement, IMASplineParameter, ISplineParameterInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Per-instance invoker that each explicit interface member consults to decide whether a
        /// call must be routed through it before it touches the spline.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker(); 

        /// <summary>
        /// The wrapped spline; SplineParametersAutomation hands the same spline to both an X and a
        /// Y instance, and DisableElement sets this field to null.
        /// </summary>
        private Spline encapsulatedObject;

        /// <summary>
        /// useX fixes which component this instance serves; only this constructor assigns UseX.
        /// </summary>
        public SplineParameterAutomation(Spline spline, bool useX)
            : base(spline)
        {
            // The spline has already been passed to the AliasElement constructor when this check
            // runs, so a null spline reaches the base first.
            if (null == spline)
            {
                throw new ArgumentNullException("spline");
            }

            this.encapsulatedObject = spline;
            this.UseX = useX;
        }

        /// <summary>
        /// true selects X and false selects Y, in Get, in Set and in the component name that
        /// AddAlias builds.
        /// </summary>
        private bool UseX
        {
            get;
            set;
        }

        /// <exclude/>
        public override bool AddAlias(string PropertyName)
        {
            // Only B, C and D are routed to a spline point; A, like any other name, falls through
            // to the base implementation.
            if (PropertyName.Equals("B") || PropertyName.Equals("C") || PropertyName.Equals("D"))
            {
                // Passed as the first argument, so for an X instance AddAlias("C") becomes
                // AddAlias("X", "C", spline.C).
                string x = this.UseX ? "X" : "Y";
                IPoint p;
                if (PropertyName.Equals("B"))
                {
                    p = encapsulatedObject.B;
                }
                else if (PropertyName.Equals("C"))
                {
                    p = encapsulatedObject.C;
                }
                else
                {
                    p = encapsulatedObject.D;
                }
                // The point must also be an IPropertyReferenceContainer; the explicit cast throws
                // InvalidCastException otherwise.
                return AddAlias(x, PropertyName, (IPropertyReferenceContainer)p);
            }
            else
            {
                return base.AddAlias(PropertyName);
            }
        }

        /// <exclude />
        protected override void DisableElement()
        {
            // The public properties below dereference this field without a null check, so after
            // disabling they throw NullReferenceException; the interface members check IsValid
            // first.
            encapsulatedObject = null;

            base.DisableElement();
        }

        /// <summary>
        /// Every getter of A–D reads its point through here, so the same UseX choice applies to all
        /// four.
        /// </summary>
        private double Get(IPoint p)
        {
            if (this.UseX)
            {
                return p.X;
            }
            else
            {
                return p.Y;
            }
        }

        /// <summary>
        /// Writes the chosen component and reads it back; if the stored value differs from the
        /// requested one by more than MinimalDoubleValue, the write is reported as
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void Set(IPoint p, double value)
        {
            if (this.UseX)
            {
                p.X = value;
                // Example: requesting 3.0 and reading back 2.0 gives a difference of 1.0, which
                // exceeds the tolerance and throws; the point keeps what it stored, since nothing
                // restores the previous value.
                if (Math.Abs(p.X - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                p.Y = value;
                if (Math.Abs(p.Y - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// A spline parameter
        /// </summary>
        /// <remarks>The value cannot be set by the user</remarks>
        public double A
        {
            // Only a getter exists, so automation cannot change point A; its component is still
            // read through Get like B–D.
            get
            {
                return Get(encapsulatedObject.A);
            }
        }

        /// <summary>
        /// B spline parameter
        /// </summary>
        [DataPropertyName("B")]
        public double B
        {
            get
            {
                return Get(encapsulatedObject.B);
            }
            set
            {
                // Setters go through Set, so B, C and D share the read-back tolerance check.
                Set(encapsulatedObject.B, value);
            }
        }

        /// <summary>
        /// C spline parameter
        /// </summary>
        [DataPropertyName("C")]
        public double C
        {
            get
            {
                return Get(encapsulatedObject.C);
            }
            set
            {
                Set(encapsulatedObject.C, value);
            }
        }

        /// <summary>
        /// D spline parameter
        /// </summary>
        [DataPropertyName("D")]
        public double D
        {
            get
            {
                return Get(encapsulatedObject.D);
            }
            set
            {
                Set(encapsulatedObject.D, value);
            }
        }

        /// <summary>
        /// Every explicit member follows one sequence: marshal through the invoker if required,
        /// then inside an AutomationFlag scope reject an invalid object with COMException, then
        /// delegate to the internal interface.
        /// </summary>
        double IMASplineParameter.A
        {
            get
            {
                // When marshalling is needed, the lambda calls this same member again through the
                // invoker and its result is returned unchanged.
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMASplineParameter)this).A;
                    return m_STAInvoker.Call<double>(call);
                }
                // The AutomationFlag is created before the validity check and disposed when the
                // block exits, also when COMException is thrown.
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    // In this class the internal A is served by the public A property above, which
                    // reads through Get.
                    return ((ISplineParameterInternal)this).A;
                }
            }
        }

        double IMASplineParameter.B
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMASplineParameter)this).B;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((ISplineParameterInternal)this).B;
                }
            }
            // The setter uses the void wrapper with value as its argument, then returns so the
            // assignment does not run a second time on the calling path.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<double> call = v => ((IMASplineParameter)this).B = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((ISplineParameterInternal)this).B = value;
                }
            }
        }

        double IMASplineParameter.C
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMASplineParameter)this).C;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((ISplineParameterInternal)this).C;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<double> call = v => ((IMASplineParameter)this).C = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((ISplineParameterInternal)this).C = value;
                }
            }
        }

        double IMASplineParameter.D
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMASplineParameter)this).D;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((ISplineParameterInternal)this).D;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<double> call = v => ((IMASplineParameter)this).D = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((ISplineParameterInternal)this).D = value;
                }
            }
        }

        /// <summary>
        /// The call reaches the AddAlias override above through the internal interface, so B, C and
        /// D still resolve to their spline points.
        /// </summary>
        bool IMASplineParameter.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapper<bool, string> call = name => ((IMASplineParameter)this).AddAlias(name);
                return m_STAInvoker.Call<bool, string>(call, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
        }
    }
}
