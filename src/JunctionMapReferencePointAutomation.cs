/*
 * Wraps a junction map point so COM automation clients can read and write its X, Y and Z angle and
 * register property aliases. Each explicit interface member first checks whether the call must be
 * marshalled to the STA thread; if so, it re-enters the same member there through the shared
 * invoker. On the right thread, the member opens an AutomationFlag scope, throws a COMException
 * when the element is not valid, and forwards to the matching internal-interface member. The
 * public X, Y and AngleZ properties act directly on the wrapped point. DisableElement drops that
 * point reference.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines a surface <see cref="IMAJunctionSurfaceReferencePoint">reference point</see> on a junction.
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(IMAJunctionSurfaceReferencePoint))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionMapReferencePointAutomation : AliasElement, IMAJunctionSurfaceReferencePoint, IJunctionReferencePointSurfaceInternal, IJunctionReferencePointBasicInternal, IReferencePointXBasedInternal, IReferencePointYBasedInternal, IReferencePointAngleZBasedInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// One invoker per wrapper; every interface member consults its InvokeRequired flag before
        /// doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        double IMAJunctionSurfaceReferencePoint.AngleZ
        {
            get
            {
                // Off the STA thread, the lambda calls this same getter again through the invoker,
                // so the repeat call takes the direct path below.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionSurfaceReferencePoint)this).AngleZ));
                }
                // The using block keeps the automation flag set during the validity check and the
                // forwarded access, and disposes it even when the COMException is thrown.
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IReferencePointAngleZBasedInternal)this).AngleZ;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The new value is passed as the wrapper's argument instead of being captured.
                    // The early return stops the assignment from also running on the calling
                    // thread.
                    m_STAInvoker.Call<double>(new STAInvoker.STACallWrapperVoid<double>(angle => ((IMAJunctionSurfaceReferencePoint)this).AngleZ = angle), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((IReferencePointAngleZBasedInternal)this).AngleZ = value;
                }
            }
        }

        /// <summary>
        /// Same marshal, flag, validate and forward sequence as AngleZ, routed to the X-based
        /// internal interface.
        /// </summary>
        double IMAJunctionSurfaceReferencePoint.X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionSurfaceReferencePoint)this).X));
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IReferencePointXBasedInternal)this).X;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<double>(new STAInvoker.STACallWrapperVoid<double>(x => ((IMAJunctionSurfaceReferencePoint)this).X = x), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((IReferencePointXBasedInternal)this).X = value;
                }
            }
        }

        /// <summary>
        /// Mirrors X, routed to the Y-based internal interface.
        /// </summary>
        double IMAJunctionSurfaceReferencePoint.Y
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionSurfaceReferencePoint)this).Y));
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return ((IReferencePointYBasedInternal)this).Y;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<double>(new STAInvoker.STACallWrapperVoid<double>(y => ((IMAJunctionSurfaceReferencePoint)this).Y = y), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    ((IReferencePointYBasedInternal)this).Y = value;
                }
            }
        }

        bool IMAJunctionSurfaceReferencePoint.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group re-enters AddAlias on the STA thread, and PropertyName travels
                // as the call argument; the bool result is returned to the original caller.
                return m_STAInvoker.Call<bool, string>(new STAInvoker.STACallWrapper<bool, string>(((IMAJunctionSurfaceReferencePoint)this).AddAlias), PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                // Alias handling is delegated to the base alias element through its internal
                // interface, and its success flag is passed back unchanged.
                return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
        }

        private JunctionMapPoint encapsulatedObject;

        /// <summary>
        /// Constructs the JunctionMapReferencePointAutomation object.
        /// </summary>
        /// <param name="Point">The JunctionMapPoint that is encapsulated.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="Point"/> is null.</exception>
        public JunctionMapReferencePointAutomation(JunctionMapPoint Point)
            : base(Point)
        {
            // The cast to object forces a reference null test, so any overloaded equality on
            // JunctionMapPoint is not used. The base constructor has already received Point before
            // this check runs.
            if ((object)Point == null)
            {
                throw new ArgumentNullException("Point");
            }
            encapsulatedObject = Point;
        }

        protected override void DisableElement()
        {
            // The wrapped point is cleared before the base class disables the element, so this
            // wrapper stops holding the point.
            encapsulatedObject = null;
            base.DisableElement();
        }

        [DataPropertyName("X")]
        public double X
        {
            // The point is read through its Point view to reach X; Y below works the same way.
            get => ((Point)encapsulatedObject).X;
            set => ((Point)encapsulatedObject).X = value;
        }

        [DataPropertyName("Y")]
        public double Y
        {
            get => ((Point)encapsulatedObject).Y;
            set => ((Point)encapsulatedObject).Y = value;
        }

        /// <summary>
        /// The data property name is Rho, matching the field these accessors touch, while
        /// automation clients see it as AngleZ.
        /// </summary>
        [DataPropertyName("Rho")]
        public double AngleZ
        {
            // The Z angle is stored in and read from the point's Rho value without conversion.
            get => encapsulatedObject.Rho;
            set => encapsulatedObject.Rho = value;
        }
    }
}
