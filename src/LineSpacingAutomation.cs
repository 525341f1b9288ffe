using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using Drawing = System.Drawing;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents the Road Generator's LineSpacingAutomation class.
    /// </summary>
    [ComDefaultInterface(typeof(IMALineSpacing))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LineSpacingAutomation : AliasElement, IMALineSpacing, ILineSpacingInternal, IBaseAliasElementInternal
    {

        #region fields
        ILineConnector encapsulatedObject;
        ColorPickerAutomation color;
        ChangeColor lineColor;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        /// <summary>
        /// Initializes a new instance of the LineSpacingAutomation class.
        /// </summary>
        /// <param name="line">The business class representing a line spacing.</param>

        public LineSpacingAutomation(ILineConnector line)
           : base(line)
        {
            // The base constructor has already received line before this check runs.
            if (line == null)
            {
                throw new ArgumentNullException(nameof(line));
            }
            this.encapsulatedObject = line;
            // This subscription keeps the colour picker in step with edits made in the editor. It
            // is removed in DisableElement, so the model does not keep this wrapper alive or call
            // into it once disabled.
            this.encapsulatedObject.PropertyChanged += LineConnector_PropertyChanged;

            // The delegate is kept in a field so the same instance can be handed to every
            // replacement picker created in LineConnector_PropertyChanged.
            this.lineColor = ChangeLineDistanceColor;
            // The picker takes a snapshot of the current colour plus a callback. Writes made
            // through the picker go back to the model only via lineColor.
            this.color = new ColorPickerAutomation(this.encapsulatedObject.LineDistanceColor, this.lineColor);
        }

        #region Automation-Exported Members
        /// <summary>
        /// Gets the color of the line spacing object.
        /// </summary>
        /// <remarks>
        /// <b>Read-only.</b> The color of a line spacing is handled via
        /// the members of the line spacing object's <b>Color</b> property, which
        /// is a ColorPickerAutomation object.<br></br>
        /// The color of an RGB line spacing is defined via the four properties:
        /// <list type="table">
        /// <listheader>
        /// <term>Member</term>
        /// <description>Description</description>
        /// </listheader>
        /// <item>
        /// <term><see cref="ColorPickerAutomation.ColorType"/></term>
        /// <description>Set to <i>ColorType.RGB</i></description>
        /// </item>
        /// <item>
        /// <term><see cref="ColorPickerAutomation.Red"/></term>
        /// <description>Get/set the red component.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ColorPickerAutomation.Green"/></term>
        /// <description>Get/set the green component.</description>
        /// </item>
        /// <item>
        /// <term><see cref="ColorPickerAutomation.Blue"/></term>
        /// <description>Get/set the blue component.</description>
        /// </item>
        /// </list>
        /// The color of a named line spacing is defined via its name. This also
        /// serves as its ID in the color palette.<br></br>
        /// </remarks>
        IMAColorPicker IMALineSpacing.Color
        {
            get
            {
                // COM callers may arrive on another thread. The call is re-dispatched through the
                // STA invoker and re-enters this same member on the STA thread, where the else
                // branch runs.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAColorPicker> del = () => ((IMALineSpacing)this).Color;
                    return this.m_STAInvoker.Call(del);
                }
                else
                {
                    // AutomationFlag marks the model access as coming from automation for the
                    // duration of the call, including when the invalid-object exception is thrown.
                    using (new AutomationFlag(true))
                    {
                        // IsValid becomes false once DisableElement has run. From then on every
                        // exported member fails with a COMException instead of touching a null
                        // encapsulatedObject.
                        if (this.IsValid)
                        {
                            return (IMAColorPicker)((ILineSpacingInternal)this).Color;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the distance between the line and the guideline, in meters.
        /// </summary>
        /// <remarks>
        /// This property is <b>get/set.</b></remarks>
        double IMALineSpacing.Distance
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = () => ((IMALineSpacing)this).Distance;
                    return this.m_STAInvoker.Call(del);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((ILineSpacingInternal)this).Distance;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // Setters are marshalled the same way as getters, with the value passed
                    // through to the re-entered call.
                    STAInvoker.STACallWrapperVoid<double> del = (x) => ((IMALineSpacing)this).Distance = x;
                    this.m_STAInvoker.Call(del, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ILineSpacingInternal)this).Distance = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the margin from one drawn line (texture) to the next, in meters.
        /// </summary>
        /// <remarks>
        /// This property is <b>get/set.</b></remarks>
        double IMALineSpacing.Margin
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = () => ((IMALineSpacing)this).Margin;
                    return this.m_STAInvoker.Call(del);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((ILineSpacingInternal)this).Margin;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> del = (x) => ((IMALineSpacing)this).Margin = x;
                    this.m_STAInvoker.Call(del, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ILineSpacingInternal)this).Margin = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }   
            }
        }

        /// <summary>
        /// Gets or sets the texture of a line spacing object.
        /// </summary>
        /// <remarks>
        /// This property is <b>get/set.</b>
        /// The texture is either a full line or a fragmented line.</remarks>
        LineSpacingTextureTypes IMALineSpacing.Texture
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<LineSpacingTextureTypes> del = () => ((IMALineSpacing)this).Texture;
                    return this.m_STAInvoker.Call(del);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((ILineSpacingInternal)this).Texture;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<LineSpacingTextureTypes> del = (x) => ((IMALineSpacing)this).Texture = x;
                    this.m_STAInvoker.Call(del, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ILineSpacingInternal)this).Texture = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds an alias for the property with the name specified by <i>PropertyName</i>.
        /// </summary>
        /// <remarks>
        /// This method is available only for automation code that addresses groups
        /// within a maneuver scope.<br></br>
        /// For descriptions of all properties supporting aliases, see the description of the
        /// <see cref="AliasElement"/> base class.
        /// </remarks>
        /// <param name="PropertyName">
        /// Specifies the name of the property. Only the properties supporting aliases
        /// are available for this purpose.
        /// </param>
        /// <returns>
        /// <b>True</b> if successful, otherwise <b>false</b>.
        /// </returns>
        /// <seealso cref="Constants.Distance_Name"/>
        /// <seealso cref="Constants.Margin_Name"/>
        /// <seealso cref="Constants.Color_Name"/>
        bool IMALineSpacing.AddAlias(string PropertyName)
        {
            // Alias handling is delegated to the base element's internal interface after the usual
            // thread and validity checks.
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> del = (x) => ((IMALineSpacing)this).AddAlias(x);
                return this.m_STAInvoker.Call(del, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Disables child elements of this object.
        /// </summary>
        protected override void DisableElement()
        {          
            // Child wrappers are invalidated first, so scripts holding the colour picker see it as
            // invalid too.
            this.color.IsValid = false;

            this.lineColor = null;

            // The handler is detached before the reference is cleared. Detaching after clearing
            // would dereference null.
            this.encapsulatedObject.PropertyChanged -= LineConnector_PropertyChanged;
            this.encapsulatedObject = null;

            // The base class runs last, after this object's own references are released.
            base.DisableElement();
        }

        /// <summary>
        /// Changes the color of the line spacing.
        /// </summary>
        private void ChangeLineDistanceColor(Drawing.Color newColor)
        {
            // Called by the colour picker when a script changes the colour. Setting the model
            // colour raises PropertyChanged, which replaces the picker that made the call.
            this.encapsulatedObject.LineDistanceColor = newColor;
        }

        /// <summary>
        /// Updates the color automation when the color of the line spacing changes.
        /// </summary>
        private void LineConnector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only colour changes rebuild the picker. Distance, margin and texture are read live
            // from the model on each get and need no refresh.
            if (e.PropertyName == nameof(ILineConnector.LineDistanceColor))
            {
                this.color.IsValid = false;
                // The old picker is invalidated before being replaced, so scripts still holding it
                // get "Object is invalid." instead of a stale colour. The new picker reuses the
                // same callback, so edits through it still reach ChangeLineDistanceColor.
                this.color = new ColorPickerAutomation(this.encapsulatedObject.LineDistanceColor, this.lineColor);
            }
        }

        #endregion // Private Members

        #region Internal Interfaces
        public IColorPickerInternal Color
        {
            get { return this.color; }
        }

        [DataPropertyName("LineDistance")]
        public double Distance
        {
            get { return this.encapsulatedObject.LineDistance; }
            set
            {
                this.encapsulatedObject.LineDistance = value;
                // The model may clamp or reject the value, so it is read back after writing. A
                // result differing by more than the minimal double tolerance is reported as out of
                // range. The model keeps whatever it stored, so the throw does not roll the write
                // back. For example, writing 5.0 and reading back 4.0 throws, and 4.0 stays in
                // place.
                if (Math.Abs(this.encapsulatedObject.LineDistance - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Margin")]
        public double Margin
        {
            get { return this.encapsulatedObject.Margin; }
            set
            {
                this.encapsulatedObject.Margin = value;
                // Same read-back check as Distance: the margin is written first, then compared
                // with the request within the minimal double tolerance. Any deviation throws, but
                // the stored value is left as the model set it.
                if (Math.Abs(this.encapsulatedObject.Margin - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public LineSpacingTextureTypes Texture
        {
            get
            {
                // Only Full and Fragment are exposed to scripts. Any other model texture value
                // throws rather than being mapped.
                if (this.encapsulatedObject.LineDistanceTexture == LineDistanceTextureTypes.Full)
                {
                    return LineSpacingTextureTypes.Full;
                }
                else if (this.encapsulatedObject.LineDistanceTexture == LineDistanceTextureTypes.Fragment)
                {
                    return LineSpacingTextureTypes.Fragment;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                // Any enum value other than Full or Fragment, including undefined integers passed
                // through COM, is rejected and leaves the texture unchanged.
                if (value == LineSpacingTextureTypes.Full)
                {
                    this.encapsulatedObject.LineDistanceTexture = LineDistanceTextureTypes.Full;
                }
                else if (value == LineSpacingTextureTypes.Fragment)
                {
                    this.encapsulatedObject.LineDistanceTexture = LineDistanceTextureTypes.Fragment;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        } // Texture
        #endregion // Internal Interfaces

    } // public class LineSpacingAutomation
} //namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
