/*
 * Wraps a circular road segment for COM clients, exposing its length, radius, angle, start and end
 * vectors, index, name, position S, type, consistency flag and alias registration. The constructor
 * rejects any segment that is not circular and builds a read-only wrapper for the absolute end
 * position, which DisableElement invalidates together with the segment. The public Length, Radius
 * and Angle setters write to the wrapped model object, read the value back, and throw when the
 * model stored something else. Each explicit IMACircular member first hands the call to the
 * per-instance STA invoker when required. Otherwise it rejects an invalid object under an
 * automation flag and delegates to the internal interfaces.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.Common.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Implements a circular automation class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMACircular))]
    [ComVisible(true)]
    public class CircularAutomation : SegmentAutomation, IMACircular, ICircularInternal
    {
        /// <summary>
        /// Created once in the constructor and returned by both AbsoluteEndVector properties, so
        /// clients always receive the same wrapper instance; DisableElement marks it invalid.
        /// </summary>
        private ReadOnlyVectorAutomation absoluteEndVector;

        /// <summary>
        /// Sets up the C# structures needed for the COM operation.
        /// </summary>
        /// <param name="segment">Instance of a Circular.</param>
        public CircularAutomation(Segment segment)
            : base(segment)
        {
            // Only circular segments are accepted here, and the casts to Circular and
            // CircleBasedSegment in the properties below rely on this check having passed.
            if (segment.Type != SegmentTypes.Circular)
            {
                throw new ArgumentException("Segment is not of type circular.");
            }

            // The as-cast yields null instead of throwing when AbsoluteEndPosition is not a
            // SplineVector; the end position object is fetched once here rather than on each
            // access.
            absoluteEndVector = new ReadOnlyVectorAutomation(this.EncapsulatedObject.AbsoluteEndPosition as SplineVector);
        }

        /// <summary>
        /// Disables the element.
        /// </summary>
        protected override void DisableElement()
        {
            // The child wrapper is invalidated before the base disables this segment, so the end
            // vector handed out to clients is marked invalid along with the segment.
            absoluteEndVector.IsValid = false;
            base.DisableElement();
        }

        /// <summary>
        /// Gets or sets the circular length.
        /// </summary>
        [DataPropertyName("Length")]
        public double Length
        {
            // Length is read and written through the AppendableItem view of the wrapped segment.
            get => ((AppendableItem) EncapsulatedObject).Length;
            set
            {
                ((AppendableItem) EncapsulatedObject).Length = value;
                // The value is written first and then read back; if the model stored a different
                // value, the setter throws. For example, requesting 50 when the model keeps 45
                // gives a difference of 5, which throws unless MinimalDoubleValue is at least 5.
                // The write is not undone, so the model retains whatever it stored.
                if (Math.Abs(((AppendableItem) EncapsulatedObject).Length - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the radius of the circular.
        /// </summary>
        [DataPropertyName("Radius")]
        public double Radius
        {
            // The double cast goes through Circular to reach the radius declared on
            // CircleBasedSegment.
            get => ((CircleBasedSegment) (Circular) EncapsulatedObject).Radius;
            set
            {
                ((CircleBasedSegment) (Circular) EncapsulatedObject).Radius = value;
                // Same write-then-verify rule as Length: the stored radius must match the
                // requested one within MinimalDoubleValue, otherwise ArgumentOutOfRangeException
                // is thrown with the stored radius left in place.
                if (Math.Abs(((CircleBasedSegment) (Circular) EncapsulatedObject).Radius - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the angle of the circular.
        /// </summary>
        [DataPropertyName("Angle")]
        public double Angle
        {
            get => ((Circular) EncapsulatedObject).Angle;
            set
            {
                ((Circular) EncapsulatedObject).Angle = value;
                // Angle follows the same read-back check, and a mismatch larger than
                // MinimalDoubleValue throws after the model has already been updated.
                if (Math.Abs(((Circular) EncapsulatedObject).Angle - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gets the absolute end vector.
        /// </summary>
        public IReadOnlyVectorInternal AbsoluteEndVector => absoluteEndVector;

        /// <summary>
        /// One invoker per wrapper instance; every explicit IMACircular member consults it to
        /// decide whether the call must be marshalled.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        IMAReadOnlyVector IMACircular.AbsoluteEndVector
        {
            get
            {
                // When marshalling is required, the lambda calls this same explicit getter again
                // through the invoker and its result is returned directly; the validity check and
                // delegation below are reached only on the path where no marshalling is required.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAReadOnlyVector> method = () => ((IMACircular) this).AbsoluteEndVector;
                    return this.m_STAInvoker.Call(method);
                }
                // The flag lives in a using block, so it is disposed when the getter returns or
                // throws, including on the invalid-object exception.
                using (new AutomationFlag(true))
                {
                    // A disabled wrapper reports a COMException to the client instead of touching
                    // the model.
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // The internal property exposes the ReadOnlyVectorAutomation field, which is
                    // cast to its COM interface; the explicit cast throws InvalidCastException if
                    // the object does not implement IMAReadOnlyVector.
                    return (IMAReadOnlyVector) ((ICircularInternal) this).AbsoluteEndVector;
                }
            }
        }

        IMAReadOnlyVector IMACircular.AbsoluteStartVector
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAReadOnlyVector> method = () => ((IMACircular) this).AbsoluteStartVector;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // The start vector is not held in this class; it comes from the
                    // IBaseSegmentInternal implementation and is cast to the COM interface in the
                    // same way as the end vector.
                    return (IMAReadOnlyVector) ((IBaseSegmentInternal) this).AbsoluteStartVector;
                }
            }
        }

        double IMACircular.Angle
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> method = () => ((IMACircular) this).Angle;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    return ((ICircularInternal) this).Angle;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper carries the new value as its argument into the re-entered
                    // setter, so the assignment happens on the invoker's side.
                    STAInvoker.STACallWrapperVoid<double> method = newValue => ((IMACircular) this).Angle = newValue;
                    this.m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");

                        ((ICircularInternal) this).Angle = value;
                    }
                }
            }
        }

        int IMACircular.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> method = () => ((IMACircular) this).Index;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // Index, like S, Name, Type and IsConsistent below, is resolved through
                    // IBaseSegmentInternal rather than the circular-specific interface.
                    return ((IBaseSegmentInternal) this).Index;
                }
            }
        }

        bool IMACircular.IsConsistent
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> method = () => ((IMACircular) this).IsConsistent;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    return ((IBaseSegmentInternal) this).IsConsistent;
                }
            }
        }

        double IMACircular.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> method = () => ((IMACircular) this).Length;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // Length is read through ICircularInternal, and the setter below writes
                    // through the same interface, so any range check on that path also applies to
                    // COM clients.
                    return ((ICircularInternal) this).Length;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> method = newValue => ((IMACircular) this).Length = newValue;
                    this.m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");

                        ((ICircularInternal) this).Length = value;
                    }
                }
            }
        }

        string IMACircular.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> method = () => ((IMACircular) this).Name;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // Name is the only writable member here that is forwarded to
                    // IBaseSegmentInternal; Angle, Length and Radius go through ICircularInternal.
                    return ((IBaseSegmentInternal) this).Name;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> method = newValue => ((IMACircular) this).Name = newValue;
                    this.m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");

                        ((IBaseSegmentInternal) this).Name = value;
                    }
                }
            }
        }

        double IMACircular.Radius
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> method = () => ((IMACircular) this).Radius;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    return ((ICircularInternal) this).Radius;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> method = newValue => ((IMACircular) this).Radius = newValue;
                    this.m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");

                        ((ICircularInternal) this).Radius = value;
                    }
                }
            }
        }

        double IMACircular.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> method = () => ((IMACircular) this).S;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    return ((IBaseSegmentInternal) this).S;
                }
            }
        }

        SegmentTypesInternal IMACircular.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<SegmentTypesInternal> method = () => ((IMACircular) this).Type;
                    return this.m_STAInvoker.Call(method);
                }
                using (new AutomationFlag(true))
                {
                    if (!this.IsValid)
                        throw new COMException("Object is invalid.");

                    // The returned type uses the internal enumeration SegmentTypesInternal, not
                    // the SegmentTypes value checked in the constructor.
                    return ((IBaseSegmentInternal) this).Type;
                }
            }
        }

        /// <summary>
        /// Alias registration is marshalled with the property name as the argument, then validated
        /// and forwarded to IBaseAliasElementInternal, whose result is returned unchanged.
        /// </summary>
        bool IMACircular.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> method = name => ((IMACircular) this).AddAlias(name);
                return this.m_STAInvoker.Call(method, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (!this.IsValid)
                    throw new COMException("Object is invalid.");

                return ((IBaseAliasElementInternal) this).AddAlias(PropertyName);
            }
        }
    }
}
