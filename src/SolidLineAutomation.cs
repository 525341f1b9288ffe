/*
 * Exposes an ISolidLine to COM automation clients as IMASolidLine, built on SolidLineBase. Each
 * IMASolidLine member defers to m_STAInvoker when InvokeRequired. Otherwise, inside an
 * AutomationFlag scope and only while IsValid, it forwards to the base-line, width-based,
 * color-based or alias internal interfaces. The line color is exposed as a ColorPickerAutomation
 * whose ChangeColor callback writes back to the line; when the line reports a LineColor change,
 * the current picker is invalidated and replaced. DisableElement invalidates the picker and
 * unsubscribes from the line before releasing it.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.ComponentModel;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// SolidLine Automation
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMASolidLine))]
    [ClassInterface(ClassInterfaceType.None)]
    public class SolidLineAutomation : 
        SolidLineBase, 
        IMASolidLine, 
        ISolidLineInternal
    {
        /// <summary>
        /// Automation object
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region IMSolidLine Members

        /// <summary>
        /// IMASolidLine.InitialOffset
        /// </summary>
        double IMASolidLine.InitialOffset
        {
            get
            {
                // Re-enters this accessor through m_STAInvoker when marshalling is required and
                // returns its result, skipping the guarded body.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<double>(() =>
                        (this as IMASolidLine).InitialOffset));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // InitialOffset and Type are served by the IBaseLineInternal
                        // implementation, and Width by IWidthBasedLineInternal.
                        return (this as IBaseLineInternal).InitialOffset;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call(
                        new STAInvoker.STACallWrapperVoid<double>(v =>
                        (this as IMASolidLine).InitialOffset = v), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        (this as IBaseLineInternal).InitialOffset = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASolidLine.LineColor
        /// </summary>
        IMAColorPicker IMASolidLine.LineColor
        {
            // Read-only for automation; the color is changed through the returned picker, not by
            // assigning a new one.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<IMAColorPicker>(() =>
                        (this as IMASolidLine).LineColor));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {                       
                        // Casts the picker held in color to the automation interface; a client
                        // that kept an earlier picker still holds that object after it has been
                        // replaced and marked invalid.
                        return (IMAColorPicker)(this as IColorBasedLineInternal).LineColor;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASolidLine.Type
        /// </summary>
        LineTypesInternal IMASolidLine.Type
        {
            // Getter only, so the line type cannot be set through IMASolidLine.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<LineTypesInternal>(() =>
                        (this as IMASolidLine).Type));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (this as IBaseLineInternal).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASolidLine.Width
        /// </summary>
        double IMASolidLine.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<double>(() =>
                        (this as IMASolidLine).Width));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (this as IWidthBasedLineInternal).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call(
                        new STAInvoker.STACallWrapperVoid<double>(v =>
                        (this as IMASolidLine).Width = v), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        (this as IWidthBasedLineInternal).Width = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASolidLine.AddAlias
        /// </summary>
        bool IMASolidLine.AddAlias(string PropertyName)
        {
            // Marshalled like the properties, with PropertyName passed as the wrapper argument.
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(
                    new STAInvoker.STACallWrapper<bool, string>((
                    this as IMASolidLine).AddAlias), PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return (this as IBaseAliasElementInternal).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion

        /// <summary>
        /// The wrapped line, set by the constructor and cleared by DisableElement.
        /// </summary>
        private ISolidLine encapsulatedObject;
        /// <summary>
        /// The picker currently handed out through LineColor, replaced whenever the line reports a
        /// LineColor change.
        /// </summary>
        private ColorPickerAutomation color;
        /// <summary>
        /// Callback given to every picker this object creates, so each one writes into the same
        /// line through ChangeLineColor.
        /// </summary>
        private ChangeColor lineColor;

        public SolidLineAutomation(ISolidLine line, ILineConnector lineConnector) :
            base(line, lineConnector)
        {
            encapsulatedObject = line;
            // This subscription keeps color in step with the line; it is removed in
            // DisableElement.
            encapsulatedObject.PropertyChanged += LineConnector_PropertyChanged;
            lineColor = new ChangeColor(ChangeLineColor);
            // The picker starts from the line's current color and receives lineColor to report
            // edits back.
            color = new ColorPickerAutomation(encapsulatedObject.LineColor, lineColor);
        }

        /// <summary>
        /// DisableElement
        /// </summary>
        protected override void DisableElement()
        {
            // Marks the outstanding picker invalid before the line is released.
            color.IsValid = false;
            // Unsubscribing before the field is cleared keeps the handler from running against a
            // null encapsulatedObject, and keeps the line's event from holding a reference to this
            // object.
            encapsulatedObject.PropertyChanged -= LineConnector_PropertyChanged;
            encapsulatedObject = null;
            base.DisableElement();
        }

        private void ChangeLineColor(System.Drawing.Color color)
        {
            // Invoked by the picker; if the line then raises PropertyChanged for LineColor, the
            // handler below swaps in a fresh picker.
            this.encapsulatedObject.LineColor = color;
        }

        private void LineConnector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only LineColor changes matter: the old picker is marked invalid and a new one is
            // built from the line's new color with the same callback.
            if (e.PropertyName == "LineColor")
            {
                color.IsValid = false;
                color = new ColorPickerAutomation(this.encapsulatedObject.LineColor, lineColor);
            }
        }

        [DataPropertyName("LineColorArgb")]
        public IColorPickerInternal LineColor
        {
            get
            {
                // Returns the current picker object rather than a color value, so a read after a
                // LineColor change returns a different instance.
                return this.color;
            }
        }
    }
}
