/*
 * Exposes a bicolor lane line to COM automation clients through IMABicolorLine and keeps two
 * color-picker wrappers in step with the line model. The constructor subscribes to the model's
 * PropertyChanged. It also builds a ColorPickerAutomation for the line color and one for the gap
 * color, each holding a ChangeColor callback that writes colors back into the model. On a
 * "LineColor" or "GapColor" change, the matching picker is invalidated and rebuilt, and
 * DisableElement invalidates both and unsubscribes. Interface members follow the STAInvoker
 * redirect, AutomationFlag and validity-check pattern, while the public length setters verify that
 * the model kept the requested value.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;  
using torneTec.ModelDesk.Shared.Automation.Internal; 
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using static torneTec.Common.Automation.STAInvoker;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// ClassInterfaceType.None keeps COM from generating a class interface, leaving IMABicolorLine
    /// as the default interface clients bind to.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMABicolorLine))] 
    public class BicolorLineAutomation : SolidLineBase, IMABicolorLine, IBicolorLineInternal
    {
        /// <summary>
        /// Per-instance invoker consulted by every IMABicolorLine member before it touches the
        /// line.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();            
        
        /// <summary>
        /// Typed reference to the model passed to the constructor and cleared to null in
        /// DisableElement. Members that dereference it directly, such as the public length
        /// properties, throw NullReferenceException after that.
        /// </summary>
        private IBicolorLine m_BicolorLine;
        /// <summary>
        /// Current pickers for the line color and gap color. Line_PropertyChanged swaps them for
        /// fresh instances, so these fields change identity over the wrapper's lifetime.
        /// </summary>
        private ColorPickerAutomation firstLineColor;
        private ColorPickerAutomation secondLineColor;
        /// <summary>
        /// Both callbacks are created once and handed to every picker built later, so replacement
        /// pickers keep writing to the same model properties.
        /// </summary>
        private ChangeColor gapColor;
        private ChangeColor lineColor;

        /// <summary>
        ///  Constructor
        /// </summary>
        public BicolorLineAutomation(IBicolorLine line, ILineConnector lineConnector)
            : base(line, lineConnector)
        {
            // Runs after the SolidLineBase constructor has already received the same line; a null
            // line ends construction here with ArgumentNullException.
            if (line == null)
            {
                throw new System.ArgumentNullException("line");
            }

            // Kept as IBicolorLine for gap access. The next line casts the same object to
            // INotifyPropertyChanged, which throws InvalidCastException if the line does not
            // implement it.
            m_BicolorLine = line;
            
            ((INotifyPropertyChanged)m_BicolorLine).PropertyChanged += new PropertyChangedEventHandler(Line_PropertyChanged);

            // gapColor writes through ChangeGapColor and lineColor through ChangeFirstLineColor,
            // so lineColor belongs to the first (upper) line.
            gapColor = new ChangeColor(ChangeGapColor);
            lineColor = new ChangeColor(ChangeFirstLineColor);

            // Each picker starts from the model's current color and gets the callback for writing
            // a new color back. The line color is read through ISolidLine, the gap color through
            // IBicolorLine.
            firstLineColor = new ColorPickerAutomation(((ISolidLine)m_BicolorLine).LineColor, lineColor);
            secondLineColor = new ColorPickerAutomation(m_BicolorLine.GapColor, gapColor);
        }

        /// <summary>
        /// The teardown order is fixed. The pickers are invalidated first, and the handler is
        /// detached while m_BicolorLine is still set, because the unsubscribe needs that reference.
        /// Only then is the field cleared and the base teardown run.
        /// </summary>
        protected override void DisableElement()
        {
            firstLineColor.IsValid = false;
            secondLineColor.IsValid = false;

            ((INotifyPropertyChanged)m_BicolorLine).PropertyChanged -= new PropertyChangedEventHandler(Line_PropertyChanged);
            m_BicolorLine = null;
            base.DisableElement();
        }

        // Changing the line color of bicolor line
        private void ChangeFirstLineColor(System.Drawing.Color color)
        {
            ((ISolidLine)m_BicolorLine).LineColor = color;
        }

        // Changing the gap color of bicolor line
        private void ChangeGapColor(System.Drawing.Color color)
        {
            // Writes the color to the model; if the model then raises PropertyChanged for
            // "GapColor", Line_PropertyChanged replaces the picker that made this call.
            m_BicolorLine.GapColor = color;
        }

        // Triggering changing of Color Picker Automation object for color attributes
        private void Line_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are compared exactly and are case-sensitive. The gap check matches
            // "GapColor" and the line check matches "LineColor".
            if (e.PropertyName == "GapColor")
            {
                // The previous picker is flagged invalid before it is dropped. The new one takes
                // the model's current GapColor, so after a change from red to blue the field holds
                // a picker built with blue.
                secondLineColor.IsValid = false;
                secondLineColor = new ColorPickerAutomation(m_BicolorLine.GapColor, gapColor);
            }

            if (e.PropertyName == "LineColor")
            {
                // The two checks are independent. An event with any other name, or with a null
                // PropertyName, leaves both pickers as they are.
                firstLineColor.IsValid = false;
                firstLineColor = new ColorPickerAutomation(((ISolidLine)m_BicolorLine).LineColor, lineColor);
            }
        }
        
        #region IMABiColorLine Members

        
        /// <summary>
        /// Color of the upper bicolor line
        /// </summary>
        [DataPropertyName("LineColorArgb")]
        public IColorPickerInternal FirstLineColor
        {
            // Returns whichever picker is current, so two reads separated by a "LineColor" change
            // return different objects.
            get 
            {
                return firstLineColor; 
            }
        }

        /// <summary>
        /// Color of the upper line
        /// </summary>
        IMAColorPicker IMABicolorLine.FirstLineColor
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<IMAColorPicker> hDelegate =
                        (STACallWrapper<IMAColorPicker>)Delegate.CreateDelegate(typeof(STACallWrapper<IMAColorPicker>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        // The internal property is typed IColorPickerInternal. The cast to
                        // IMAColorPicker succeeds only if the stored picker also implements that
                        // interface, and throws InvalidCastException otherwise.
                        return (IMAColorPicker)((IBicolorLineInternal)this).FirstLineColor;
                    }
                }
            }
        }
        
        /// <summary>
        /// Length of the upper bicolor line
        /// </summary>
        [DataPropertyName("LineLength")]
        public double FirstLineLength
        {
            // Reads the upper line length from the model viewed as IDashLine; no invoker redirect
            // or validity check applies to this public member.
            get { return ((IDashLine)m_BicolorLine).LineLength; }
            set
            {
                ((IDashLine)m_BicolorLine).LineLength = value;

                // Reads the value back after writing and compares it with the request, using
                // MinimalDoubleValue as tolerance. If 3.0 is requested and the model ends up
                // holding 2.5, the difference 0.5 exceeds the tolerance and the setter throws,
                // with 2.5 left in the model. A NaN request makes the difference NaN and the
                // comparison false, so nothing is thrown.
                if (Math.Abs(((IDashLine)m_BicolorLine).LineLength - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    // The exception carries no parameter name or message; the caller only learns
                    // that the requested value was not kept.
                    throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Length of the upper line
        /// </summary>
        double IMABicolorLine.FirstLineLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBicolorLineInternal)this).FirstLineLength;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IBicolorLineInternal)this).FirstLineLength = value;
                    }
                }
            }
        }
        
        /// <summary>
        /// Initial offset of the lane marking in meters. Can be a positive or a negative value, which corresponds to
        /// a movement to the left or right respectively
        /// </summary>
        double IMABicolorLine.InitialOffset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        // InitialOffset is served by IBaseLineInternal, the general line
                        // interface, rather than by IBicolorLineInternal.
                        return ((IBaseLineInternal)this).InitialOffset;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IBaseLineInternal)this).InitialOffset = value;
                    }
                }
            }
        }
        
        /// <summary>
        /// Color of the lower line bicolor
        /// </summary>
        [DataPropertyName("GapColorArgb")]
        public IColorPickerInternal SecondLineColor
        {
            // Like FirstLineColor, this returns whichever picker currently replaces the one from
            // the last "GapColor" change.
            get { return secondLineColor; }
        }

        /// <summary>
        /// Color of the lower line
        /// </summary>
        IMAColorPicker IMABicolorLine.SecondLineColor
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<IMAColorPicker> hDelegate =
                        (STACallWrapper<IMAColorPicker>)Delegate.CreateDelegate(typeof(STACallWrapper<IMAColorPicker>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return (IMAColorPicker)((IBicolorLineInternal)this).SecondLineColor;
                    }
                }
            }
        }
                
        /// <summary>
        /// length of the lower line
        /// </summary>
        [DataPropertyName("GapLength")]
        public double SecondLineLength
        {
            get 
            { 
                // The lower line length is stored as the model's IDashLine.GapLength, the same
                // name used in DataPropertyName above.
                return ((IDashLine)m_BicolorLine).GapLength; 
            }
            set
            {
                ((IDashLine)m_BicolorLine).GapLength = value;

                // Same read-back rule as FirstLineLength. A stored GapLength farther than
                // MinimalDoubleValue from the request raises ArgumentOutOfRangeException, and the
                // write has already happened by then.
                if (Math.Abs(((IDashLine)m_BicolorLine).GapLength - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Length of the lower line
        /// </summary>
        double IMABicolorLine.SecondLineLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        return ((IBicolorLineInternal)this).SecondLineLength;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IBicolorLineInternal)this).SecondLineLength = value;
                    }
                }
            }
        }
        
        /// <summary>
        /// Type of the Line
        /// </summary>
        LineTypesInternal IMABicolorLine.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<LineTypesInternal> hDelegate =
                        (STACallWrapper<LineTypesInternal>)Delegate.CreateDelegate(typeof(STACallWrapper<LineTypesInternal>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        // Read-only; the line type comes from IBaseLineInternal and cannot be
                        // changed through this interface.
                        return ((IBaseLineInternal)this).Type;
                    }
                }
            }
        }
        
        /// <summary>
        /// Width of the line
        /// </summary>
        double IMABicolorLine.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapper<double> hDelegate =
                        (STACallWrapper<double>)Delegate.CreateDelegate(typeof(STACallWrapper<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    return m_STAInvoker.Call(hDelegate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        // Width goes through IWidthBasedLineInternal; the setter below applies the
                        // same validity check before writing.
                        return ((IWidthBasedLineInternal)this).Width;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // perform a STACall
                    STACallWrapperVoid<double> hDelegate =
                        (STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STACallWrapperVoid<double>), this,
                            MethodInfo.GetCurrentMethod().Name);

                    m_STAInvoker.Call(hDelegate, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid == false) throw new COMException("Object is invalid.");

                        ((IWidthBasedLineInternal)this).Width = value;
                    }
                }
            }
        }

        /// <summary>
        /// Early-return form of the redirect pattern. The STACallWrapper&lt;bool, string&gt; type
        /// matches this method's string parameter and bool result, and PropertyName is passed along
        /// with the call.
        /// </summary>
        bool IMABicolorLine.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapper<bool, string> wrapper =
                    (STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STACallWrapper<bool, string>), this, MethodInfo.GetCurrentMethod()!.Name);

                return m_STAInvoker.Call(wrapper, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }

                // The bool from IBaseAliasElementInternal.AddAlias is returned to the COM client
                // unchanged.
                return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
        }
        #endregion
    }
}
