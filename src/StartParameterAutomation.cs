/*
 * Presents the start of a road to automation clients: position X, Y and Z, the tangent angle and a
 * lateral slope angle, all read from and written to a RoadStartParameter. The public properties
 * access that object directly. X, Y and TangentAngle are writable, and TangentAngle is limited to
 * −180 through 180. The explicit IMAStartParameter members wrap them for COM callers by
 * marshalling through the STAInvoker when required, rejecting an invalid object with COMException,
 * and delegating to the internal interface. Aliases for X, Y and TangentAngle are registered
 * against a separate SplineVector supplied at construction, not against the start parameter.
 */
using System;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <exclude/>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAStartParameter))]
    public class StartParameterAutomation : AliasElement, IMAStartParameter, IStartParameterInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Per-instance invoker consulted by each explicit interface member before it touches the
        /// start parameter.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker(); 

        /// <summary>
        /// Source of every property value here; cleared by DisableElement.
        /// </summary>
        private RoadStartParameter encapsulatedObject;
        /// <summary>
        /// Used only as the container for X, Y and TangentAngle aliases; the constructor stores it
        /// without a null check.
        /// </summary>
        private SplineVector roadStartParameterSplineVector;

        /// <exclude/>
        public StartParameterAutomation(RoadStartParameter RoadStartParameter, SplineVector roadStartParameterSplineVector)
            : base(RoadStartParameter)
        {
            // Checked after base(RoadStartParameter) has already run, so a null argument reaches
            // AliasElement first.
            if (null == RoadStartParameter)
            {
                throw new ArgumentNullException("RoadStartParameter");
            }

            encapsulatedObject = RoadStartParameter;
            this.roadStartParameterSplineVector = roadStartParameterSplineVector;
        }

        /// <exclude/>
        public override bool AddAlias(string PropertyName)
        {
            // Matching is exact and case-sensitive, so a name such as "x" falls through to the
            // base.
            if (PropertyName.Equals("X")
              || PropertyName.Equals("Y")
              || PropertyName.Equals("TangentAngle"))
            {
                // Uses the two-argument overload: the property name itself, with the spline vector
                // as container.
                return AddAlias(PropertyName, (IPropertyReferenceContainer)roadStartParameterSplineVector);
            }
            else
            {
                return base.AddAlias(PropertyName);
            }
        }

        /// <exclude />
        protected override void DisableElement()
        {
            // Both references are cleared before the base runs; the public properties below then
            // dereference null and throw NullReferenceException.
            encapsulatedObject = null;
            roadStartParameterSplineVector = null;
            base.DisableElement();
        }

        /// <summary>
        /// Returns the lateral slope angle at the road start.
        /// </summary>
        /// <remarks>The value cannot be set by the user. You can read the lateral slope angle using the ActualValue property.</remarks>
        public double LateralSlopeAngle
        {
            get
            {
                // The lateral slope angle comes from the Q member of the start parameter, and
                // there is no setter.
                return encapsulatedObject.Q;
            }

        }

        /// <summary>
        /// Returns or sets the tangent direction angle (roll angle) at the road start.
        /// </summary>
        [DataPropertyName("Tangent")]
        public double TangentAngle
        {
            get
            {
                return encapsulatedObject.Angle;
            }
            set
            {

                // Accepts −180 through 180 inclusive: −180 or 180 is stored, while 180.5 throws
                // ArgumentOutOfRangeException and leaves the current angle unchanged; NaN passes
                // this comparison and is stored.
                if (Math.Abs(value) > 180)
                {
                    throw new ArgumentOutOfRangeException();
                }
                encapsulatedObject.Angle = value;

            }
        }

        /// <summary>
        /// Returns or sets the x-position of the road start.
        /// </summary>
        [DataPropertyName("X")]
        public double X
        {
            get
            {
                return encapsulatedObject.X;
            }
            // X and Y are written without any range check.
            set
            {
                encapsulatedObject.X = value;
            }
        }

        /// <summary>
        /// Returns or sets the y-position of the road start.
        /// </summary>
        [DataPropertyName("Y")]
        public double Y
        {
            get
            {
                return encapsulatedObject.Y;
            }
            set
            {
                encapsulatedObject.Y = value;
            }
        }

        /// <summary>
        /// Returns the z-position of the road start.
        /// </summary>
        /// <remarks> The value cannot be set by the user.</remarks>
        public double Z
        {
            // Only a getter exists, so automation can read the start height but not set it.
            get
            {
                return encapsulatedObject.Z;
            }
        }

        /// <summary>
        /// Every explicit member follows one sequence: marshal through the invoker if required,
        /// then inside an AutomationFlag scope reject an invalid object with COMException, then
        /// delegate to the internal interface.
        /// </summary>
        double IMAStartParameter.LateralSlopeAngle
        {
            get
            {
                // When marshalling is needed, the lambda calls this same member again through the
                // invoker and its result is returned unchanged.
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMAStartParameter)this).LateralSlopeAngle;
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
                    // In this class the internal member is served by the public LateralSlopeAngle
                    // above, which reads Q.
                    return ((IStartParameterInternal)this).LateralSlopeAngle;
                }
            }
        }

        double IMAStartParameter.TangentAngle
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMAStartParameter)this).TangentAngle;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IStartParameterInternal)this).TangentAngle;
                }
            }
            set
            {
                // The setter uses the void wrapper with value as its argument, then returns so the
                // assignment does not run a second time on the calling path.
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<double> call = v => ((IMAStartParameter)this).TangentAngle = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        // On this direct path the range check of the public TangentAngle still
                        // applies, so an out-of-range value reaches the caller as
                        // ArgumentOutOfRangeException.
                        throw new COMException("Object is invalid.");
                    }
                    ((IStartParameterInternal)this).TangentAngle = value;
                }
            }
        }

        double IMAStartParameter.X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMAStartParameter)this).X;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IStartParameterInternal)this).X;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<double> call = v => ((IMAStartParameter)this).X = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((IStartParameterInternal)this).X = value;
                }
            }
        }

        double IMAStartParameter.Y
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMAStartParameter)this).Y;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IStartParameterInternal)this).Y;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<double> call = v => ((IMAStartParameter)this).Y = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((IStartParameterInternal)this).Y = value;
                }
            }
        }

        double IMAStartParameter.Z
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> call = () => ((IMAStartParameter)this).Z;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IStartParameterInternal)this).Z;
                }
            }
        }

        /// <summary>
        /// The call reaches the AddAlias override above through the internal interface, so X, Y and
        /// TangentAngle still go to the spline vector.
        /// </summary>
        bool IMAStartParameter.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapper<bool, string> call = name => ((IMAStartParameter)this).AddAlias(name);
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
