/*
 * Exposes a concrete-barrier shape geometry to COM automation by wrapping a ContinuousObject.
 * Height and width can only be read, while the initial offset can also be written. Each COM member
 * first asks m_STAInvoker whether InvokeRequired is set and, if so, runs itself again through the
 * invoker by way of a delegate bound by name to that same explicit accessor. Otherwise it opens an
 * AutomationFlag scope, checks IsValid and forwards to the internal-interface member. A value
 * written to the wrapped object is read back to confirm it was stored.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.Shared.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None, no class interface is generated, so COM clients get
    /// IMAShapeGeometryConcreteBarrier as the default interface of this class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IMAShapeGeometryConcreteBarrier)), ComVisible(true)]
    public class ShapeGeometryConcreteBarrierAutomation : ShapeGeometryBase, IMAShapeGeometryConcreteBarrier, IShapeGeometryConcreteBarrierInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Created per instance, and every COM accessor asks it whether the call must be handed
        /// over before the wrapped object is touched.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The ContinuousObject is passed to ShapeGeometryBase, which exposes it as
        /// EncapsulatedObject for all members below.
        /// </summary>
        public ShapeGeometryConcreteBarrierAutomation(ContinuousObject value) : base(value)
        {
        }

        [DataPropertyName("Height")]
        public double Height
        {
            get {
                return base.EncapsulatedObject.Height;
            }
        }

        [DataPropertyName("Width")]
        public double Width
        {
            get {
                return base.EncapsulatedObject.Width;
            }
        }

        [DataPropertyName("InitialOffset")]
        public double InitialOffset
        {
            get {
                // The hard cast throws InvalidCastException if the encapsulated object is not an
                // OffsetBasedShapeObject.
                return ((OffsetBasedShapeObject) base.EncapsulatedObject).InitialOffset;
            }
            set {
                ((OffsetBasedShapeObject) base.EncapsulatedObject).InitialOffset = value;
                // The offset is read back after the write, and a difference above
                // MinimalDoubleValue means the object did not keep the requested value. For
                // example, if 3.0 is written but 2.0 is stored, the difference of 1.0 exceeds the
                // tolerance and the setter throws ArgumentOutOfRangeException. The stored 2.0
                // remains, because nothing here restores the earlier offset.
                if (Math.Abs((double) (((OffsetBasedShapeObject) base.EncapsulatedObject).InitialOffset - value)) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        double IMAShapeGeometryConcreteBarrier.Height
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The delegate is found by the full method name of this explicit getter, so
                    // renaming the interface or its namespace only shows up at run time, when
                    // CreateDelegate cannot bind.
                    STAInvoker.STACallWrapper<double> call = (STAInvoker.STACallWrapper<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryConcreteBarrier.get_Height");
                    // The invoker runs the bound getter, and its result is returned unchanged to
                    // the COM caller.
                    return this.m_STAInvoker.Call<double>(call);
                }
                // The flag lasts only for the using block and is disposed even when the
                // invalid-object COMException is thrown.
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryConcreteBarrierInternal).Height;
                    }
                    // Nothing is read from an object that reports itself invalid, and the COM
                    // caller sees a failed call instead.
                    throw new COMException("Object is invalid.");
                }
            }
        }

        double IMAShapeGeometryConcreteBarrier.InitialOffset
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = (STAInvoker.STACallWrapper<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryConcreteBarrier.get_InitialOffset");
                    return this.m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryConcreteBarrierInternal).InitialOffset;
                    }
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = (STAInvoker.STACallWrapperVoid<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryConcreteBarrier.set_InitialOffset");
                    // Call returns nothing for a setter, and the else branch keeps the direct path
                    // from also running after the call has been handed over.
                    this.m_STAInvoker.Call<double>(call, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (base.IsValid)
                        {
                            (this as IShapeGeometryConcreteBarrierInternal).InitialOffset = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        GeometryTypesInternal IMAShapeGeometryConcreteBarrier.Type
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // This uses the same hand-over pattern as the other getters, typed for
                    // GeometryTypesInternal.
                    STAInvoker.STACallWrapper<GeometryTypesInternal> call = (STAInvoker.STACallWrapper<GeometryTypesInternal>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<GeometryTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryConcreteBarrier.get_Type");
                    return this.m_STAInvoker.Call<GeometryTypesInternal>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryConcreteBarrierInternal).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        double IMAShapeGeometryConcreteBarrier.Width
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = (STAInvoker.STACallWrapper<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryConcreteBarrier.get_Width");
                    return this.m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryConcreteBarrierInternal).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Passes the property name unchanged to the IBaseAliasElementInternal implementation and
        /// returns its result. The validity test is inverted here, so it throws before any alias is
        /// added.
        /// </summary>
        bool IMAShapeGeometryConcreteBarrier.AddAlias(string PropertyName)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> call = (STAInvoker.STACallWrapper<bool, string>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryConcreteBarrier.AddAlias");
                // The name is passed to Call next to the delegate, so the bound method receives it
                // when the invoker runs it.
                return this.m_STAInvoker.Call<bool, string>(call, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (!base.IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                return (this as IBaseAliasElementInternal).AddAlias(PropertyName);
            }
        }
    }
}
