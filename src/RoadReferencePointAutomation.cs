/*
 * Exposes a road reference point to COM automation clients as two doubles, D and S, which read and
 * write the Y and X coordinates of a wrapped D4.Point. Each explicit IMARoadReferencePointBasic
 * member first asks this instance's STAInvoker whether the call has to be moved. If it does, the
 * member hands the invoker a delegate that calls the same member again. Otherwise it opens an
 * AutomationFlag scope, checks IsValid and forwards to the public D or S property or to the base
 * class's AddAlias. DisableElement drops the wrapped point, and after that the public D and S no
 * longer have a point to use.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using torneTec;
using torneTec.Common.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using D4 = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.Shared;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.Common;


#pragma warning disable IDE0022
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Implements the dynamic read/write access to the road's reference point.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMARoadReferencePointBasic))]
    [ComVisible(true)]
    public class RoadReferencePointAutomation : AliasElement, IMARoadReferencePointBasic, IRoadReferencePointBasicInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// One invoker per instance, and every interface member below consults it before it touches
        /// the point.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Automation interface declarations

        /// <summary>
        /// Lateral value for automation clients, stored in the point's Y coordinate through the
        /// public D property.
        /// </summary>
        double IMARoadReferencePointBasic.D
        {
            get
            {
                // When the invoker reports that the call must be moved, the delegate re-enters
                // this same getter through m_STAInvoker and its result is returned unchanged.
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
                    // The flag lives only for this read, and the using block releases it even when
                    // the COMException below is thrown.
                    using (new AutomationFlag(true))
                    {
                        // An invalid wrapper is reported to COM as a COMException instead of
                        // reaching the point.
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
                    // The new value travels as the delegate's argument, so the re-entered setter
                    // receives exactly what the caller passed.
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
        /// Longitudinal counterpart of D, read and written through the public S property, which
        /// maps to the point's X coordinate.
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
        /// Registers an alias for the named property; the IBaseAliasElementInternal implementation
        /// from the base class does the work, and its bool result is returned as is.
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
        /// The wrapped point, set once by the constructor and cleared by DisableElement.
        /// </summary>
        private D4.Point encapsulatedObject;

        /// <summary>
        /// The point reaches the AliasElement base constructor before this body runs, so the null
        /// check only happens after the base has already received the argument.
        /// </summary>
        public RoadReferencePointAutomation(D4.Point Point)
            : base(Point)
        {
            if (Point == null)
            {
                throw new ArgumentNullException("Point");
            }

            encapsulatedObject = Point;
        }

        #region Overrides

        /// <summary>
        /// Clears the reference before the base disable logic runs, so any later direct use of D or
        /// S would dereference null.
        /// </summary>
        protected override void DisableElement()
        {
            encapsulatedObject = null;
            base.DisableElement();
        }

        #endregion Overrides

        #region Properties

        /// <summary>
        /// D is stored in the point's Y coordinate, as the attribute records for the data layer.
        /// </summary>
        [DataPropertyName("Y")]
        public double D
        {
            get { return encapsulatedObject.Y; }
            set { encapsulatedObject.Y = value; }
        }

        /// <summary>
        /// S is stored in X, so (S, D) equals (X, Y): a point at X 12.5, Y -3 reads as S 12.5, D
        /// -3.
        /// </summary>
        [DataPropertyName("X")]
        public double S
        {
            get { return encapsulatedObject.X; }
            set { encapsulatedObject.X = value; }
        }

        #endregion Properties
    }
}
#pragma warning restore IDE0022
