/*
 * Exposes one road segment to COM automation and keeps a geometry-specific wrapper (straight,
 * circular, clothoid or spline) that matches the segment's current Type. COM callers enter through
 * the explicit IMASegment members, which re-dispatch through the invoker when required, hold an
 * AutomationFlag, check IsValid and forward to the public ISegmentInternal members. Activate does
 * not change the segment itself. It raises the ChangeType event, and the wrapper is rebuilt once
 * the segment reports a change of its Type property, or on ChangeObject.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// COM clients get IMASegment as the default interface, and no class interface is generated for
    /// this type.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMASegment))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActiveSegmentAutomation : ValidElement, IMASegment, ISegmentInternal
    {
        /// <summary>
        /// The explicit interface members ask it whether a call must be re-dispatched and, if so,
        /// re-enter themselves through its Call method.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// The current wrapper for EncapsulatedObject, handed out by ActiveElement and Activate;
        /// each replaced instance is set invalid first. It stays null if the constructor meets a
        /// type outside the four handled ones.
        /// </summary>
        private SegmentAutomation segment;

        /// <summary>
        /// Die com-vis√ile Eigenschaft gibt die neueste Version des
        /// aktiven Szenario - Element Objekt zurück.
        /// </summary>
        object IMASegment.ActiveElement
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // When re-dispatch is required, the getter re-enters itself through the
                    // invoker and returns that result.
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<object>(() => ((IMASegment) this).ActiveElement));
                }
                // The flag is held for the whole body and released by the using block even when
                // the COMException is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ISegmentInternal) this).ActiveElement;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc />
        object IMASegment.Activate(object Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same re-dispatch as ActiveElement, with Type passed through unchanged.
                return m_STAInvoker.Call(new STAInvoker.STACallWrapper<object,object>(((IMASegment)this).Activate), Type);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((ISegmentInternal)this).Activate(Type);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Wraps the given segment, subscribes to its PropertyChanged and builds the wrapper for
        /// its current Type; a null segment throws ArgumentNullException.
        /// </summary>
        public ActiveSegmentAutomation(Segment segment)
        {
            if (segment == null)
            {
                throw new ArgumentNullException(nameof(segment));
            }
            EncapsulatedObject = segment;
            EncapsulatedObject.PropertyChanged += SegmentPropertyChanged;
            // An unmatched type throws nothing here and leaves the wrapper field unset.
            if (EncapsulatedObject.Type == SegmentTypes.Straight)
            {
                this.segment = new StraightAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == SegmentTypes.Circular)
            {
                this.segment = new CircularAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == SegmentTypes.Clothoid)
            {
                this.segment = new ClothoidAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == SegmentTypes.Spline)
            {
                this.segment = new SplineAutomation(EncapsulatedObject);
            }
        }

        /// <summary>
        /// the current Object
        /// </summary>
        public Segment EncapsulatedObject { get; private set; }
        /// <summary>
        /// Signature of ChangeType; the event args carry the requested SegmentTypes value.
        /// </summary>
        public delegate void ChangeTypeEventHandler(object sender, ChangeSegmentTypeEventArgs e);
        /// <summary>
        /// Raised by ActivateString when a different type is requested, so a type change only
        /// happens if a subscriber acts on it.
        /// </summary>
        public event ChangeTypeEventHandler ChangeType;

        /// <summary>
        /// Change the encapsulated segment to a new one
        /// </summary>
        /// <param name="newSegment">the new segment</param>
        public void ChangeObject(Segment newSegment)
        {
            if (newSegment == null)
            {
                throw new ArgumentNullException(nameof(newSegment));
            }

            // Unsubscribing from the old segment first keeps its later Type changes from
            // rebuilding the wrapper meant for the new segment.
            EncapsulatedObject.PropertyChanged -= SegmentPropertyChanged;

            // Callers still holding the old wrapper see it invalid after the switch.
            segment.IsValid = false;
            EncapsulatedObject = newSegment;

            EncapsulatedObject.PropertyChanged += SegmentPropertyChanged;
            // An unmatched type keeps the old wrapper, which was already marked invalid above.
            if (EncapsulatedObject.Type == SegmentTypes.Straight)
            {
                segment = new StraightAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == SegmentTypes.Circular)
            {
                segment = new CircularAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == SegmentTypes.Clothoid)
            {
                segment = new ClothoidAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == SegmentTypes.Spline)
            {
                segment = new SplineAutomation(EncapsulatedObject);
            }
        }

        /// <summary>
        /// this method disables the aktiveElement object and all of the created objects
        /// </summary>
        protected override void DisableElement()
        {
            // Invalidates the wrapper, then detaches from the segment and drops the reference so
            // its events no longer reach this object.
            segment.IsValid = false;
            EncapsulatedObject.PropertyChanged -= SegmentPropertyChanged;
            EncapsulatedObject = null;
        }

        private void SegmentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the Type property rebuilds the wrapper.
            if (e.PropertyName.Equals("Type"))
            {
                segment.IsValid = false;
                if (EncapsulatedObject.Type == SegmentTypes.Straight)
                {
                    segment = new StraightAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == SegmentTypes.Circular)
                {
                    segment = new CircularAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == SegmentTypes.Clothoid)
                {
                    segment = new ClothoidAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == SegmentTypes.Spline)
                {
                    segment = new SplineAutomation(EncapsulatedObject);
                }
            }
        }

        private object ActivateString(string type)
        {
            // Parses case-insensitively; a numeric string parses too, and a number with no defined
            // member matches no branch and throws below.
            if (Enum.TryParse(type, true, out SegmentTypesInternal enumType))
            {
                if (enumType == SegmentTypesInternal.Straight)
                {
                    // Requesting the current type raises no event and returns the existing
                    // wrapper.
                    if (EncapsulatedObject.Type != SegmentTypes.Straight)
                    {
                        // The wrapper is marked invalid before the event is raised, even when no
                        // handler is attached.
                        segment.IsValid = false;
                        ChangeType?.Invoke(this, new ChangeSegmentTypeEventArgs{Type = SegmentTypes.Straight});
                    }
                }
                else if (enumType == SegmentTypesInternal.Circular)
                {
                    if (EncapsulatedObject.Type != SegmentTypes.Circular)
                    {
                        segment.IsValid = false;
                        ChangeType?.Invoke(this, new ChangeSegmentTypeEventArgs{Type = SegmentTypes.Circular});
                    }
                }
                else if (enumType == SegmentTypesInternal.Clothoid)
                {
                    if (EncapsulatedObject.Type != SegmentTypes.Clothoid)
                    {
                        segment.IsValid = false;
                        ChangeType?.Invoke(this, new ChangeSegmentTypeEventArgs { Type = SegmentTypes.Clothoid });
                    }
                }
                else if (enumType == SegmentTypesInternal.Spline)
                {
                    if (EncapsulatedObject.Type != SegmentTypes.Spline)
                    {
                        segment.IsValid = false;
                        ChangeType?.Invoke(this, new ChangeSegmentTypeEventArgs { Type = SegmentTypes.Spline });
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }

                // Returns the field as it stands after the event; if a subscriber changed the
                // segment's Type, SegmentPropertyChanged has already replaced it.
                return segment;
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <inheritdoc />
        public object Activate(object Type)
        {
            if (Type is string type)
            {
                return ActivateString(type);
            }
            if (Type is int)
            {
                // Enum.GetName returns null for an undefined number, which falls through to the
                // exception.
                string name = Enum.GetName(typeof(SegmentTypesInternal), (int) Type);
                if (name != null && !name.Equals(string.Empty))
                {
                    return ActivateString(name);
                }
            }
            // Null, integer types other than int, and any other object end here.
            throw new ArgumentOutOfRangeException();
        }

        /// <inheritdoc />
        public object ActiveElement => segment;
    }
}
