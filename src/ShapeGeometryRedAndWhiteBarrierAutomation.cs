/*
 * Exposes a red-and-white concrete barrier's geometry to COM automation clients by building on the
 * concrete barrier base class. Each IMAShapeGeometryRedAndWhiteBarrier member checks this class's
 * own m_STAInvoker and, when InvokeRequired is set, hands the invoker a wrapper that re-enters the
 * same member. Otherwise it holds an AutomationFlag, checks IsValid and forwards to the
 * IShapeGeometryConcreteBarrierInternal view, or to IBaseAliasElementInternal for AddAlias. Only
 * InitialOffset can be written through this interface; Height, Type and Width are read-only here.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// This API element contains the geometry properties of a concrete barrier with red and white colored paint on the barrier surface.
    /// It is of type ShapeGeometry.RedAndWhiteBarrier
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAShapeGeometryRedAndWhiteBarrier))]
    public class ShapeGeometryRedAndWhiteBarrierAutomation : ShapeGeometryConcreteBarrierAutomation, IMAShapeGeometryRedAndWhiteBarrier, IShapeGeometryRedAndWhiteBarrierInternal, IShapeGeometryConcreteBarrierInternal, IBaseAliasElementInternal
    {
        #region Variables

        /// <summary>
        /// Invoker used by the members declared in this class; its InvokeRequired value chooses
        /// between marshalling through Call and running the member directly.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Constructor
        /// <summary>
        /// Public constructor for creating a ShapeGeometryRedAndWhiteBarrierAutomation object
        /// </summary>
        public ShapeGeometryRedAndWhiteBarrierAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ContinuousObject value)
            : base(value){}

        #endregion

        #region Public Properties


        /// <summary>
        /// Height is get-only through this interface even though it is read from the concrete
        /// barrier view, so COM clients cannot change it through this element.
        /// </summary>
        double IMAShapeGeometryRedAndWhiteBarrier.Height
        {
            get
            {
                // If marshalling is needed, the lambda calls this same member again through the
                // invoker, which relies on InvokeRequired being false there.
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryRedAndWhiteBarrier)this).Height);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    // The flag is disposed whenever the block is left, whether by the return or by
                    // the COMException.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryConcreteBarrierInternal)this).Height;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// The only writable property here; both directions go through the concrete barrier
        /// internal view, so any range checks are the ones that view applies.
        /// </summary>
        double IMAShapeGeometryRedAndWhiteBarrier.InitialOffset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryRedAndWhiteBarrier)this).InitialOffset);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryConcreteBarrierInternal)this).InitialOffset;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The value travels as the invoker's argument rather than as a variable
                    // captured by the lambda.
                    STACallWrapperVoid<System.Double> lSTACall = new STACallWrapperVoid<System.Double>(v => ((IMAShapeGeometryRedAndWhiteBarrier)this).InitialOffset = v);
                    m_STAInvoker.Call<System.Double>(lSTACall, value);
                }
                else
                {
                    // Validity is checked on each write; an invalid object throws without
                    // forwarding the value.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IShapeGeometryConcreteBarrierInternal)this).InitialOffset = value;
                        else
                        {
                            COMException ex = new COMException("Object is invalid.");
                            throw ex;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Type is read through the concrete barrier view, so the value reported for this subclass
        /// is decided there.
        /// </summary>
        torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal IMAShapeGeometryRedAndWhiteBarrier.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal> lSTACall = new STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal>(() => ((IMAShapeGeometryRedAndWhiteBarrier)this).Type);
                    return m_STAInvoker.Call<torneTec.ModelDesk.RoadGenerator.Automation.Internal.GeometryTypesInternal>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryConcreteBarrierInternal)this).Type;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// Get-only width, taken from the concrete barrier view under the same thread and validity
        /// checks.
        /// </summary>
        double IMAShapeGeometryRedAndWhiteBarrier.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STACallWrapper<System.Double> lSTACall = new STACallWrapper<System.Double>(() => ((IMAShapeGeometryRedAndWhiteBarrier)this).Width);
                    return m_STAInvoker.Call<System.Double>(lSTACall);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IShapeGeometryConcreteBarrierInternal)this).Width;
                        COMException ex = new COMException("Object is invalid.");
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// PropertyName is passed on unchanged, through a method-group wrapper when marshalling,
        /// and the Boolean result of IBaseAliasElementInternal.AddAlias is returned; an invalid
        /// object throws before anything is forwarded.
        /// </summary>
        bool IMAShapeGeometryRedAndWhiteBarrier.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                STACallWrapper<System.Boolean, System.String> lSTACall = new STACallWrapper<System.Boolean, System.String>(((IMAShapeGeometryRedAndWhiteBarrier)this).AddAlias);
                return m_STAInvoker.Call<System.Boolean, System.String>(lSTACall, PropertyName);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    COMException ex = new COMException("Object is invalid.");
                    throw ex;
                }
            }
        }
		#endregion
    }
}
