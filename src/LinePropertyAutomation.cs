/*
 * Exposes one road line property to COM automation clients by wrapping an ILineProperty model
 * object. Each explicitly implemented IMALineProperty member works the same way. When the caller
 * is on another thread, it marshals itself through the STA invoker. Otherwise it checks IsValid
 * and forwards to the public member of the same name, which reads or writes the model. The
 * LinesAutomation child is built once in the constructor, while the LineSpacingAutomation child is
 * rebuilt when the model reports a LineCount change. DisableElement invalidates both children and
 * detaches from the model, and while IsValid is false every COM member throws a COMException.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through the interfaces it
    /// implements, with IMALineProperty as the default one, rather than through a generated class
    /// interface.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMALineProperty))]
    [ClassInterface(ClassInterfaceType.None)]
    public class LinePropertyAutomation : AliasElement, IMALineProperty, ILinePropertyInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// The wrapped model object. DisableElement sets it to null, so the public members that
        /// dereference it can only be used while the element is enabled.
        /// </summary>
        private ILineProperty encapsulatedObject;
        /// <summary>
        /// Wrapper over the model's chain of line connectors. It is created once and kept for the
        /// element's lifetime, and is only invalidated on disable.
        /// </summary>
        private LinesAutomation lines;
        /// <summary>
        /// Spacing wrapper around the model's current LineConnector. It stays null until a model
        /// with a connector is seen, and is replaced by a new instance, not updated, on a LineCount
        /// change.
        /// </summary>
        private LineSpacingAutomation spacing;
        /// <summary>
        /// Decides whether a call has to be marshalled to the STA thread and performs that
        /// marshalling. Each wrapper object has its own instance.
        /// </summary>
        private readonly Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();

        public LinePropertyAutomation(ILineProperty lineProperty)
            : base(lineProperty)
        {
            if (lineProperty == null)
            {
                throw new ArgumentNullException("lineProperty");
            }

            encapsulatedObject = lineProperty;
            // This subscription keeps the spacing wrapper in step with LineCount changes.
            // DisableElement removes the handler again through the same field.
            encapsulatedObject.PropertyChanged += LineProperty_PropertyChanged;

            lines = new LinesAutomation(encapsulatedObject);

            // A model without a connector leaves spacing null, and the Spacing property then
            // returns null even when there are several lines.
            if (encapsulatedObject.LineConnector != null)
            {
                spacing = new LineSpacingAutomation(encapsulatedObject.LineConnector);
            }
        }

        /// <summary>
        /// Children are invalidated first, so Lines and Spacing objects already handed to clients
        /// are marked invalid along with this one. Only then is the model handler removed and the
        /// reference dropped.
        /// </summary>
        protected override void DisableElement()
        {
            lines.IsValid = false;

            if (spacing != null)
            {
                spacing.IsValid = false;
            }

            // The handler has to be removed before the field is cleared, because it is removed
            // through that same reference.
            encapsulatedObject.PropertyChanged -= LineProperty_PropertyChanged;
            encapsulatedObject = null;
        }

        private void LineProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only LineCount is handled, because a new count can mean a different LineConnector.
            // The old spacing wrapper is invalidated, and a new one is built around whatever
            // connector the model now reports.
            if(e.PropertyName == "LineCount")
            {
                if (spacing != null)
                {
                    spacing.IsValid = false;
                }

                if (encapsulatedObject.LineConnector != null)
                {
                    spacing = new LineSpacingAutomation(encapsulatedObject.LineConnector);
                }
            }
        }

        public double CompleteWidth
        {
            // Read-only here. The value is the model's WidthOfLine, taken as it stands.
            get { return encapsulatedObject.WidthOfLine; }
        }

        public ILinesInternal Lines
        {
            get { return lines; }
        }

        /// <summary>
        /// The attribute names the model property LineCount, which differs from this member's name,
        /// NumberOfLines.
        /// </summary>
        [DataPropertyName("LineCount")]
        public int NumberOfLines
        {
            get { return encapsulatedObject.LineCount; }
            set
            {
                // The model may keep a different value without throwing, so the count is read back
                // after the assignment. Any difference raises ArgumentOutOfRangeException, for
                // example asking for 5 while the model keeps 3.
                encapsulatedObject.LineCount = value;

                if (encapsulatedObject.LineCount != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public ILineSpacingInternal Spacing
        {
            get
            {
                // Spacing only applies between lines, so a count of 0 or 1 gives null. With 2 or
                // more lines the cached wrapper is returned, and that wrapper is itself null if no
                // connector was ever available.
                if (NumberOfLines > 1)
                {
                    return spacing;
                }

                return null;
            }
        }

        public LinePresetsInternal Preset
        {
            get 
            {
                LinePresetsInternal type;

                // The preset is the inverse of the mapping used by the setter. Any other LineType
                // is matched by enum member name, and without a member of the same name in
                // LinePresetsInternal it falls back to SingleBrokenDouble.
                switch (encapsulatedObject.LineType)
                {
                    case LineTypes.Solid:
                        return LinePresetsInternal.LinePresetsInternalSingleSolid;
                    case LineTypes.DoubleSolid:
                        return LinePresetsInternal.LinePresetsInternalSingleSolidDouble;
                    case LineTypes.SolidDouble:
                        return LinePresetsInternal.LinePresetsInternalSingleSolidDoubled;
                    case LineTypes.SolidBroken:
                        return LinePresetsInternal.LinePresetsInternalSingleSolidBroken;
                    case LineTypes.BrokenSolid:
                        return LinePresetsInternal.LinePresetsInternalSingleBroken;
                    case LineTypes.BrokenSolidDouble:
                        return LinePresetsInternal.LinePresetsInternalSingleBrokenDouble;
                    case LineTypes.Dashed:
                        return LinePresetsInternal.LinePresetsInternalSingleDashed;
                    case LineTypes.DoubleDashed:
                        return LinePresetsInternal.LinePresetsInternalSingleDashedDouble;
                    case LineTypes.Plain:
                        return LinePresetsInternal.LinePresetsInternalPlain;
                }

                // Enum.TryParse also accepts numeric text. A LineType value with no name, which
                // ToString renders as digits, is therefore converted by its number and never
                // reaches the fallback.
                if (Enum.TryParse<LinePresetsInternal>(encapsulatedObject.LineType.ToString(),
                                                        out type))
                {
                    return type;
                }

                // Only a line type the switch above does not map reaches this fallback.
                return LinePresetsInternal.LinePresetsInternalSingleBrokenDouble;
            }
            set
            {
                // Each preset maps to one LineType, and the type is read back after assignment. If
                // the model ignores or changes the type, the caller gets
                // ArgumentOutOfRangeException. For example, SingleBroken sets BrokenSolid, and the
                // getter maps BrokenSolid back to SingleBroken.
                switch (value)
                {
                    case LinePresetsInternal.LinePresetsInternalSingleSolid:
                        encapsulatedObject.LineType = LineTypes.Solid;
                        if (encapsulatedObject.LineType != LineTypes.Solid)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleSolidDouble:
                        encapsulatedObject.LineType = LineTypes.DoubleSolid;
                        if (encapsulatedObject.LineType != LineTypes.DoubleSolid)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleSolidDoubled:
                        encapsulatedObject.LineType = LineTypes.SolidDouble;
                        if (encapsulatedObject.LineType != LineTypes.SolidDouble)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleSolidBroken:
                        encapsulatedObject.LineType = LineTypes.SolidBroken;
                        if (encapsulatedObject.LineType != LineTypes.SolidBroken)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleBroken:
                        encapsulatedObject.LineType = LineTypes.BrokenSolid;
                        if (encapsulatedObject.LineType != LineTypes.BrokenSolid)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleBrokenDouble:
                        encapsulatedObject.LineType = LineTypes.BrokenSolidDouble;
                        if (encapsulatedObject.LineType != LineTypes.BrokenSolidDouble)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleDashed:
                        encapsulatedObject.LineType = LineTypes.Dashed;
                        if (encapsulatedObject.LineType != LineTypes.Dashed)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalSingleDashedDouble:
                        encapsulatedObject.LineType = LineTypes.DoubleDashed;
                        if (encapsulatedObject.LineType != LineTypes.DoubleDashed)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    case LinePresetsInternal.LinePresetsInternalPlain:
                        encapsulatedObject.LineType = LineTypes.Plain;
                        if (encapsulatedObject.LineType != LineTypes.Plain)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                    default:
                        // Any preset with no case here, including a value cast from a number
                        // outside the enum, is rejected before the model is touched.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        IMALineSpacing IMALineProperty.Spacing
        {
            get
            {
                // When the calling thread is not the STA one, the call is wrapped in a delegate
                // that re-enters this same member, and the invoker runs it. The guarded code below
                // then runs as part of that invoked call.
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapper<IMALineSpacing>(
                                            () => ((IMALineProperty)this).Spacing);
                    return m_STAInvoker.Call<IMALineSpacing>(wrapper);
                }

                // The flag is held for the whole guarded call and disposed on every exit from the
                // using block, including when the COMException below is thrown.
                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The internal spacing object is cast to the COM interface. When spacing
                        // is null, because there is one line or no connector, the cast passes null
                        // through to the client.
                        return (IMALineSpacing)((ILinePropertyInternal)this).Spacing;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        double IMALineProperty.CompleteWidth
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapper<double>(
                                            () => ((IMALineProperty)this).CompleteWidth);
                    return m_STAInvoker.Call<double>(wrapper);
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ILinePropertyInternal)this).CompleteWidth;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        IMALines IMALineProperty.Lines
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapper<IMALines>(
                                            () => ((IMALineProperty)this).Lines);
                    return m_STAInvoker.Call<IMALines>(wrapper);
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Every call returns the same LinesAutomation instance, so clients share
                        // one collection object per line property.
                        return (IMALines)((ILinePropertyInternal)this).Lines;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        int IMALineProperty.NumberOfLines
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapper<int>(
                                            () => ((IMALineProperty)this).NumberOfLines);
                    return m_STAInvoker.Call<int>(wrapper);
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ILinePropertyInternal)this).NumberOfLines;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapperVoid<int>(
                                            newValue => ((IMALineProperty)this).NumberOfLines = newValue);
                    m_STAInvoker.Call<int>(wrapper, value);
                    return;
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    // Forwards to the setter that reads the count back, so a value the model does
                    // not keep reaches the COM caller as ArgumentOutOfRangeException.
                    if (IsValid)
                    {
                        ((ILinePropertyInternal)this).NumberOfLines = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        LinePresetsInternal IMALineProperty.Preset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapper<LinePresetsInternal>(
                                            () => ((IMALineProperty)this).Preset);
                    return m_STAInvoker.Call<LinePresetsInternal>(wrapper);
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ILinePropertyInternal)this).Preset;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var wrapper = new Common.Automation.STAInvoker.STACallWrapperVoid<LinePresetsInternal>(
                                            newValue => ((IMALineProperty)this).Preset = newValue);
                    m_STAInvoker.Call<LinePresetsInternal>(wrapper, value);
                    return;
                }

                using (var syncFlag = new Common.Automation.AutomationFlag(true))
                {
                    // Forwards to the mapping setter, which throws ArgumentOutOfRangeException for
                    // an unmapped preset or for one the model does not keep.
                    if (IsValid)
                    {
                        ((ILinePropertyInternal)this).Preset = value;
                        return;
                    }
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        bool IMALineProperty.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group itself is the wrapper target. PropertyName is passed to the
                // invoker separately, so it crosses threads as an argument.
                var wrapper = new Common.Automation.STAInvoker.STACallWrapper<bool, string>(
                                        ((IMALineProperty)this).AddAlias);
                return m_STAInvoker.Call<bool, string>(wrapper, PropertyName);
            }

            using (var syncFlag = new Common.Automation.AutomationFlag(true))
            {
                if (IsValid)
                {
                    // This class declares no AddAlias of its own, so the IBaseAliasElementInternal
                    // implementation comes from the AliasElement base.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }
    }
}
