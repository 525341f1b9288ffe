using System;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

using SMAccessInterfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Express a clothoid.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAClothoid))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ClothoidAutomation : SegmentAutomation, IMAClothoid, IClothoidInternal, IBaseSegmentInternal, IBaseAliasElementInternal
    {
        #region Fields
        /// <summary>
        /// Represents the vector of the end of the clothoid (absolute position).
        /// </summary>
        private ReadOnlyVectorAutomation absoluteEndVector;
        /// <summary>
        /// Dispatches automation calls to the STA thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ClothoidAutomation"/> class.
        /// </summary>
        /// <param name="segment">The encapsulated Segment object.</param>
        public ClothoidAutomation(Segment segment)
            : base(segment)
        {
            // Only clothoid segments are accepted, because the properties below cast the
            // encapsulated object to Clothoid.
            if (segment.Type != SMAccessInterfaces.SegmentTypes.Clothoid)
                throw new ArgumentException("Segment is not of type clothoid.");

            // The end vector is wrapped once here and the same instance is returned on every read,
            // which is why DisableElement can invalidate it for all holders.
            this.absoluteEndVector = new ReadOnlyVectorAutomation(this.EncapsulatedObject.AbsoluteEndPosition as SplineVector);
        }
        #endregion
        #region Propertys  
        /// <summary>
        /// Length of the clothoid.
        /// </summary>
        [DataPropertyName("Length")]
        public double Length
        {
            get { return ((AppendableItem)EncapsulatedObject).Length; }
            set
            {
                ((AppendableItem)EncapsulatedObject).Length = value;
                // The setter never range-checks the input itself; the encapsulated item may clamp
                // or reject the value, so a read-back that differs from the request by more than
                // the minimal double tolerance is reported as out of range, after the item has
                // already taken whatever value it kept.
                if (Math.Abs(((AppendableItem)EncapsulatedObject).Length - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Radius of the clothoid.
        /// </summary>
        [DataPropertyName("Radius")]
        public double Radius
        {
            get { return ((CircleBasedSegment)(Clothoid)EncapsulatedObject).Radius; }
            set
            {
                ((CircleBasedSegment)(Clothoid)EncapsulatedObject).Radius = value;
                // Same read-back rule as Length: the radius is assigned first and compared
                // afterwards, so a rejected radius still leaves the segment holding the value it
                // accepted before the exception reaches the client.
                if (Math.Abs(((CircleBasedSegment)(Clothoid)EncapsulatedObject).Radius - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Represents the property <see cref="Clothoid.IsInfinite"/>.
        /// </summary>
        public bool IsInfinite
        {
            get { return ((Clothoid)EncapsulatedObject).IsInfinite; }
            // Unlike Length and Radius, no read-back check is made here.
            set { ((Clothoid)EncapsulatedObject).IsInfinite = value; }
        }
        /// <summary>
        /// Returns the vector of the end of the clothoid (absolute position).
        /// </summary>
        public IReadOnlyVectorInternal AbsoluteEndVector
        {
            get { return this.absoluteEndVector; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Make object invalid.
        /// </summary>
        protected override void DisableElement()
        {
            // The end vector was handed out to clients as its own COM object, so it is invalidated
            // before the base disables this element; otherwise a client holding it could keep
            // reading a stale position.
            this.absoluteEndVector.IsValid = false;
            base.DisableElement();
        }
        #endregion
        #region Automation
        /// <summary>
        /// Runs a call on the STA thread, provided the object is still valid.
        /// </summary>
        private T CallChecked<T>(Func<T> call)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<T>(new STAInvoker.STACallWrapper<T>(() => CallChecked(call)));

            // The automation flag is held for the duration of the call, including when the call
            // throws or the object turns out to be invalid, because disposal runs on every exit.
            using (new AutomationFlag(true))
            {
                if (IsValid)
                    return call();
                // Once DisableElement has run, every COM member fails here with a COMException
                // instead of touching a segment that may no longer belong to the road.
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// Runs a setter on the STA thread, provided the object is still valid.
        /// </summary>
        private void CallChecked<T>(Action<T> call, T value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The value travels through the invoker as an argument, so the setter on the STA
                // thread receives exactly what the client passed.
                m_STAInvoker.Call<T>(new STAInvoker.STACallWrapperVoid<T>(v => CallChecked(call, v)), value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    call(value);
                    return;
                }
                throw new COMException("Object is invalid.");
            }
        }

        IMAReadOnlyVector IMAClothoid.AbsoluteEndVector
        {
            get { return CallChecked(() => (IMAReadOnlyVector)((IClothoidInternal)this).AbsoluteEndVector); }
        }

        IMAReadOnlyVector IMAClothoid.AbsoluteStartVector
        {
            get { return CallChecked(() => (IMAReadOnlyVector)((IBaseSegmentInternal)this).AbsoluteStartVector); }
        }

        int IMAClothoid.Index
        {
            get { return CallChecked(() => ((IBaseSegmentInternal)this).Index); }
        }

        bool IMAClothoid.IsConsistent
        {
            get { return CallChecked(() => ((IBaseSegmentInternal)this).IsConsistent); }
        }

        bool IMAClothoid.IsInfinite
        {
            get { return CallChecked(() => ((IClothoidInternal)this).IsInfinite); }
            set { CallChecked<bool>(v => ((IClothoidInternal)this).IsInfinite = v, value); }
        }

        double IMAClothoid.Length
        {
            get { return CallChecked(() => ((IClothoidInternal)this).Length); }
            set { CallChecked<double>(v => ((IClothoidInternal)this).Length = v, value); }
        }

        string IMAClothoid.Name
        {
            get { return CallChecked(() => ((IBaseSegmentInternal)this).Name); }
            set { CallChecked<string>(v => ((IBaseSegmentInternal)this).Name = v, value); }
        }

        double IMAClothoid.Radius
        {
            get { return CallChecked(() => ((IClothoidInternal)this).Radius); }
            set { CallChecked<double>(v => ((IClothoidInternal)this).Radius = v, value); }
        }

        double IMAClothoid.S
        {
            get { return CallChecked(() => ((IBaseSegmentInternal)this).S); }
        }

        SegmentTypesInternal IMAClothoid.Type
        {
            get { return CallChecked(() => ((IBaseSegmentInternal)this).Type); }
        }

        bool IMAClothoid.AddAlias(string PropertyName)
        {
            return CallChecked(() => ((IBaseAliasElementInternal)this).AddAlias(PropertyName));
        }
        #endregion
    }
    /// <summary>
    /// ColorPicker for setting colors.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAColorPicker))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ColorPickerAutomation : ValidElement, IMAColorPicker, IColorPickerInternal
    {
        #region Propertys
        /// <summary>
        /// Represents the alpha channel value of a color.
        /// <para>Valid range is [0;255].</para>
        /// </summary>
        public int Alpha
        {
            get { return color.A; }
            set
            {
                // Color.FromArgb throws ArgumentException for any channel outside 0 to 255, so an
                // out-of-range value leaves the stored colour and the owner unchanged.
                color = System.Drawing.Color.FromArgb(value, Red, Green, Blue);
                // Every channel change pushes the full colour back to the owning element at once;
                // setting all four channels therefore calls the changer four times.
                changer(color);
            }
        }
        /// <summary>
        /// Represents the blue channel value of a color.
        /// <para>Valid range is [0;255].</para>
        /// </summary>
        public int Blue
        {
            get { return color.B; }
            set
            {
                color = System.Drawing.Color.FromArgb(Alpha, Red, Green, value);
                changer(color);
            }
        }
        /// <summary>
        /// Represents the green channel value of a color.
        /// <para>Valid range is [0;255].</para>
        /// </summary>
        public int Green
        {
            get { return color.G; }
            set
            {
                color = System.Drawing.Color.FromArgb(Alpha, Red, value, Blue);
                changer(color);
            }
        }
        /// <summary>
        /// Represents the hexadecimal formatted string value of a color.
        /// </summary>
        public string Hex
        {
            // Channels are written as two upper-case hex digits each in AARRGGBB order, e.g.
            // A=255, R=16, G=32, B=48 gives "FF102030".
            get { return "" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"); }
            set
            {
                // Exactly eight characters are required so that all four channels are present; a
                // null value fails before this check on the Length access.
                if (value.Length != 8)
                    throw new Exception("Specified argument was out of the range of valid values. Format of argument needs to be 'AARRGGBB' for alpha, red, green and blue values.");
                // The parse yields a signed int that FromArgb splits back into bytes, so
                // "FF102030" gives alpha 255 even though the number is negative; non-hex
                // characters make int.Parse throw before the colour changes.
                color = System.Drawing.Color.FromArgb(int.Parse(value, System.Globalization.NumberStyles.HexNumber));
                changer(color);
            }
        }
        /// <summary>
        /// Represents the red channel value of a color.
        /// <para>Valid range is [0;255].</para>
        /// </summary>
        public int Red
        {
            get { return color.R; }
            set
            {
                color = System.Drawing.Color.FromArgb(Alpha, value, Green, Blue);
                changer(color);
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Represents a color.
        /// </summary>
        private System.Drawing.Color color;
        /// <summary>
        /// Delegate instance to set the color again to the encapsulated object.
        /// </summary>
        private ChangeColor changer;
        /// <summary>
        /// Dispatches automation calls to the STA thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorPickerAutomation"/> class.
        /// </summary>
        public ColorPickerAutomation(System.Drawing.Color color, ChangeColor colorChanger)
        {
            this.color = color;
            // The colour is stored before the null check, but a null changer still aborts
            // construction, so no instance exists without a changer.
            if (colorChanger == null)
                throw new ArgumentNullException("colorChanger");
            changer = colorChanger;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Make object invalid.
        /// </summary>
        protected override void DisableElement()
        {
            // Only the changer is dropped; the stored colour stays readable internally, but COM
            // callers are stopped by the validity check in CallChecked.
            changer = null;
        }
        #endregion
        #region Automation
        /// <summary>
        /// Runs a call on the STA thread, provided the object is still valid.
        /// </summary>
        private T CallChecked<T>(Func<T> call)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<T>(new STAInvoker.STACallWrapper<T>(() => CallChecked(call)));

            using (new AutomationFlag(true))
            {
                // Setters reach the changer only through this check, so after DisableElement has
                // cleared the changer a COM caller gets a COMException rather than a call on a
                // null delegate.
                if (IsValid)
                    return call();
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// Runs a setter on the STA thread, provided the object is still valid.
        /// </summary>
        private void CallChecked<T>(Action<T> call, T value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                m_STAInvoker.Call<T>(new STAInvoker.STACallWrapperVoid<T>(v => CallChecked(call, v)), value);
                return;
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    call(value);
                    return;
                }
                throw new COMException("Object is invalid.");
            }
        }

        int IMAColorPicker.Alpha
        {
            get { return CallChecked(() => ((IColorPickerInternal)this).Alpha); }
            set { CallChecked<int>(v => ((IColorPickerInternal)this).Alpha = v, value); }
        }

        int IMAColorPicker.Blue
        {
            get { return CallChecked(() => ((IColorPickerInternal)this).Blue); }
            set { CallChecked<int>(v => ((IColorPickerInternal)this).Blue = v, value); }
        }

        int IMAColorPicker.Green
        {
            get { return CallChecked(() => ((IColorPickerInternal)this).Green); }
            set { CallChecked<int>(v => ((IColorPickerInternal)this).Green = v, value); }
        }

        string IMAColorPicker.Hex
        {
            get { return CallChecked(() => ((IColorPickerInternal)this).Hex); }
            set { CallChecked<string>(v => ((IColorPickerInternal)this).Hex = v, value); }
        }

        int IMAColorPicker.Red
        {
            get { return CallChecked(() => ((IColorPickerInternal)this).Red); }
            set { CallChecked<int>(v => ((IColorPickerInternal)this).Red = v, value); }
        }
        #endregion
    }
}
