/*
 * Exposes a custom shape geometry to COM automation by wrapping a ContinuousObject, with read and
 * write access to height, width, initial offset, type ID and colour ID, plus read access to the
 * geometry type. The public properties work directly on the encapsulated object: each setter
 * writes the value and then reads it back, throwing ArgumentOutOfRangeException when the stored
 * value differs. Each explicit COM member first asks m_STAInvoker whether the call must be handed
 * over. If so, it runs itself again through a delegate bound by name. If not, it opens an
 * AutomationFlag scope, rejects an invalid object with a COMException and forwards to the
 * IShapeGeometryCustomInternal or IBaseAliasElementInternal member.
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
    /// With ClassInterfaceType.None, COM clients get IMAShapeGeometryCustom as the default
    /// interface of this class rather than a generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IMAShapeGeometryCustom)), ComVisible(true)]
    public class ShapeGeometryCustomAutomation : ShapeGeometryBase, IMAShapeGeometryCustom, IShapeGeometryCustomInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Each wrapper owns its own invoker, and every COM accessor below consults it before
        /// reading or writing anything.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// ShapeGeometryBase keeps the ContinuousObject and exposes it as EncapsulatedObject, and
        /// every property here reads and writes through it.
        /// </summary>
        public ShapeGeometryCustomAutomation(ContinuousObject value) : base(value)
        {
        }

        [DataPropertyName("Height")]
        public double Height
        {
            get {
                return base.EncapsulatedObject.Height;
            }
            set {
                // The write comes first and the check second, so a rejected height is left in
                // whatever state the encapsulated object stored.
                base.EncapsulatedObject.Height = value;
                // A stored height within MinimalDoubleValue of the request counts as accepted. If
                // 1.2 is requested and 1.0 is stored, the difference of 0.2 exceeds any smaller
                // tolerance and the setter throws.
                if (Math.Abs((double) (base.EncapsulatedObject.Height - value)) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Width")]
        public double Width
        {
            get {
                return base.EncapsulatedObject.Width;
            }
            set {
                // As with Height, the width is written before it is checked, and this code does
                // not roll back a failed write.
                base.EncapsulatedObject.Width = value;
                // Width uses the same read-back tolerance test as Height: a stored width further
                // than MinimalDoubleValue from the requested value raises
                // ArgumentOutOfRangeException.
                if (Math.Abs((double) (base.EncapsulatedObject.Width - value)) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("InitialOffset")]
        public double InitialOffset
        {
            get {
                // The hard cast throws InvalidCastException when the encapsulated object is not an
                // OffsetBasedShapeObject, both here and in the setter.
                return ((OffsetBasedShapeObject) base.EncapsulatedObject).InitialOffset;
            }
            set {
                ((OffsetBasedShapeObject) base.EncapsulatedObject).InitialOffset = value;
                // The offset is read back through the same cast. For example, writing -0.5 and
                // reading back 0.0 gives a difference of 0.5, so the setter throws.
                if (Math.Abs((double) (((OffsetBasedShapeObject) base.EncapsulatedObject).InitialOffset - value)) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("TypeID")]
        public int TypeID
        {
            get {
                return base.EncapsulatedObject.TypeID;
            }
            set {
                // Integer IDs are compared exactly, because no tolerance applies to whole numbers.
                base.EncapsulatedObject.TypeID = value;
                // Math.Abs of the difference is non-zero exactly when the stored and requested IDs
                // differ. In an unchecked context, though, 0 minus int.MinValue wraps to
                // int.MinValue, and Math.Abs then throws OverflowException rather than
                // ArgumentOutOfRangeException.
                if (Math.Abs((int) (base.EncapsulatedObject.TypeID - value)) != 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("ColorID")]
        public int ColorID
        {
            get {
                return base.EncapsulatedObject.ColorID;
            }
            set {
                // The colour ID is written before it is verified, in the same way as TypeID.
                base.EncapsulatedObject.ColorID = value;
                // This is an exact integer comparison. If 7 is requested and 5 is stored,
                // Math.Abs(5 - 7) is 2, which is non-zero, so the setter throws.
                if (Math.Abs((int) (base.EncapsulatedObject.ColorID - value)) != 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        int IMAShapeGeometryCustom.ColorID
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The delegate is bound by the full name of this explicit getter, so that
                    // string must change with any rename of the interface or its namespace, or
                    // CreateDelegate fails at run time.
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.get_ColorID");
                    // The invoker runs the bound getter and returns its int unchanged.
                    return this.m_STAInvoker.Call<int>(call);
                }
                // The flag is scoped to the using block and disposed on every exit, including the
                // COMException below.
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryCustomInternal).ColorID;
                    }
                    // An invalid object is never read, and COM clients receive the failure as an
                    // error from the call.
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // Setters use the void wrapper, because nothing is returned.
                    STAInvoker.STACallWrapperVoid<int> call = (STAInvoker.STACallWrapperVoid<int>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.set_ColorID");
                    // The value travels as a separate argument to Call. The else branch then keeps
                    // the direct write below from also running after the call has been handed
                    // over.
                    this.m_STAInvoker.Call<int>(call, value);
                }
                else
                {
                    // Only the direct path sets the flag. The handed-over call sets it itself when
                    // this setter runs again.
                    using (new AutomationFlag(true))
                    {
                        if (base.IsValid)
                        {
                            (this as IShapeGeometryCustomInternal).ColorID = value;
                        }
                        else
                        {
                            // The write is refused before it reaches the internal setter, so an
                            // invalid object is left untouched.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double IMAShapeGeometryCustom.Height
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // This uses the same name-bound hand-over as the ColorID getter, typed for
                    // double.
                    STAInvoker.STACallWrapper<double> call = (STAInvoker.STACallWrapper<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.get_Height");
                    return this.m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryCustomInternal).Height;
                    }
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The delegate targets this explicit height setter by name and is invoked with
                    // the requested value.
                    STAInvoker.STACallWrapperVoid<double> call = (STAInvoker.STACallWrapperVoid<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.set_Height");
                    this.m_STAInvoker.Call<double>(call, value);
                }
                else
                {
                    // The internal Height setter runs inside the flag scope, so its read-back
                    // check, and any ArgumentOutOfRangeException it throws, happens within the
                    // scope.
                    using (new AutomationFlag(true))
                    {
                        if (base.IsValid)
                        {
                            (this as IShapeGeometryCustomInternal).Height = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double IMAShapeGeometryCustom.InitialOffset
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // This getter is handed over in the same way, and the cast to
                    // OffsetBasedShapeObject applies on whichever path reaches the internal
                    // getter.
                    STAInvoker.STACallWrapper<double> call = (STAInvoker.STACallWrapper<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.get_InitialOffset");
                    return this.m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryCustomInternal).InitialOffset;
                    }
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = (STAInvoker.STACallWrapperVoid<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.set_InitialOffset");
                    // The requested offset is forwarded unchanged, and no validation is done here
                    // before the internal setter runs.
                    this.m_STAInvoker.Call<double>(call, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (base.IsValid)
                        {
                            (this as IShapeGeometryCustomInternal).InitialOffset = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        GeometryTypesInternal IMAShapeGeometryCustom.Type
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The geometry type can only be read. It uses the same hand-over, typed for
                    // GeometryTypesInternal.
                    STAInvoker.STACallWrapper<GeometryTypesInternal> call = (STAInvoker.STACallWrapper<GeometryTypesInternal>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<GeometryTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.get_Type");
                    return this.m_STAInvoker.Call<GeometryTypesInternal>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryCustomInternal).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        int IMAShapeGeometryCustom.TypeID
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The type ID getter follows the same pattern as ColorID, typed for int.
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.get_TypeID");
                    return this.m_STAInvoker.Call<int>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryCustomInternal).TypeID;
                    }
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The setter delegate is bound to set_TypeID by its full interface name and
                    // receives the value through Call.
                    STAInvoker.STACallWrapperVoid<int> call = (STAInvoker.STACallWrapperVoid<int>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.set_TypeID");
                    this.m_STAInvoker.Call<int>(call, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (base.IsValid)
                        {
                            (this as IShapeGeometryCustomInternal).TypeID = value;
                        }
                        else
                        {
                            // If the object is invalid, this throws instead of writing the type
                            // ID.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double IMAShapeGeometryCustom.Width
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // Width follows the same hand-over pattern as Height, typed for double.
                    STAInvoker.STACallWrapper<double> call = (STAInvoker.STACallWrapper<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.get_Width");
                    return this.m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return (this as IShapeGeometryCustomInternal).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The requested width is passed through the invoker unchanged.
                    STAInvoker.STACallWrapperVoid<double> call = (STAInvoker.STACallWrapperVoid<double>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.set_Width");
                    this.m_STAInvoker.Call<double>(call, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (base.IsValid)
                        {
                            (this as IShapeGeometryCustomInternal).Width = value;
                        }
                        else
                        {
                            // An invalid object is rejected before the internal width setter can
                            // write or run its read-back check.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an alias for the named property through IBaseAliasElementInternal and returns its
        /// bool result unchanged.
        /// </summary>
        bool IMAShapeGeometryCustom.AddAlias(string PropertyName)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                // The delegate takes the string argument and returns bool, matching this method's
                // signature so that CreateDelegate can bind it.
                STAInvoker.STACallWrapper<bool, string> call = (STAInvoker.STACallWrapper<bool, string>) Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeGeometryCustom.AddAlias");
                return this.m_STAInvoker.Call<bool, string>(call, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                // The validity test comes first here, so no alias is attempted on an invalid
                // object.
                if (!base.IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                // The property name is forwarded as received, and its format and any null handling
                // are left to the alias implementation.
                return (this as IBaseAliasElementInternal).AddAlias(PropertyName);
            }
        }
    }
}
