/*
 * Exposes a straight road segment to automation clients through the IMAStraight interface, while
 * the real reads and writes go through internal interfaces. Every IMAStraight member follows one
 * path: if m_STAInvoker reports InvokeRequired, the member calls itself again through
 * m_STAInvoker.Call and returns that result. Otherwise it opens an AutomationFlag scope, checks
 * IsValid and forwards to an internal interface member, or throws a COMException when the object
 * is invalid. The constructor accepts only straight segments and builds the end vector wrapper
 * once, and DisableElement invalidates that wrapper along with the element.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates a straight segment. It inherits SegmentAutomation
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAStraight))]
    [ClassInterface(ClassInterfaceType.None)]
    public class StraightAutomation : SegmentAutomation, IMAStraight, IStraightInternal
    {
        /// <summary>
        /// Created once in the constructor and returned unchanged by every AbsoluteEndVector read,
        /// so all callers share the same wrapper; DisableElement marks it invalid rather than
        /// replacing it.
        /// </summary>
        private ReadOnlyVectorAutomation absoluteEndVector;

        /// <summary>
        /// STAInvoker to handle threading related uses cases.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Absolute end vector.
        /// </summary>
        IMAReadOnlyVector IMAStraight.AbsoluteEndVector
        {
            get
            {
                // When InvokeRequired is true, the getter re-enters itself through
                // m_STAInvoker.Call with a lambda, so the validity check and forwarding below run
                // only on the path where InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAReadOnlyVector> del = new STAInvoker.STACallWrapper<IMAReadOnlyVector>(() => ((IMAStraight)this).AbsoluteEndVector);
                    return m_STAInvoker.Call(del);
                }
                // The AutomationFlag is created before the IsValid check and disposed when the
                // block exits, including when the COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Returns the shared absoluteEndVector instance through the public
                        // AbsoluteEndVector property, cast to the COM-facing vector interface; the
                        // cast throws InvalidCastException if the wrapper does not implement
                        // IMAReadOnlyVector.
                        return (IMAReadOnlyVector)((IStraightInternal)this).AbsoluteEndVector;
                    }
                    // Reached only when IsValid is false; the exception always carries this fixed
                    // message, with no detail about the cause.
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Absolute start vector.
        /// </summary>
        IMAReadOnlyVector IMAStraight.AbsoluteStartVector
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAReadOnlyVector> del = new STAInvoker.STACallWrapper<IMAReadOnlyVector>(() => ((IMAStraight)this).AbsoluteStartVector);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The start vector comes from the segment-level internal interface rather
                        // than IStraightInternal, unlike the end vector, which this class holds
                        // itself.
                        return (IMAReadOnlyVector)((IBaseSegmentInternal)this).AbsoluteStartVector;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Index of the segment in the parent road.
        /// </summary>
        int IMAStraight.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> del = new STAInvoker.STACallWrapper<int>(() => ((IMAStraight)this).Index);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSegmentInternal)this).Index;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns true if entity is consistent. In the following conditions the method return false: 
        /// Segment is not assigned to any scenario.
        /// Segment is not part of the active scenario.
        /// </summary>
        bool IMAStraight.IsConsistent
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> del = new STAInvoker.STACallWrapper<bool>(() => ((IMAStraight)this).IsConsistent);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSegmentInternal)this).IsConsistent;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The length of the segment in m.
        /// </summary>
        double IMAStraight.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = new STAInvoker.STACallWrapper<double>(() => ((IMAStraight)this).Length);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Forwards to the public Length property below, which reads the
                        // encapsulated segment's length.
                        return ((IStraightInternal)this).Length;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter passes the new value as the argument of the void wrapper and
                    // returns right after the call, so the assignment below does not run a second
                    // time on this path.
                    STAInvoker.STACallWrapperVoid<double> del = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAStraight)this).Length = v);
                    m_STAInvoker.Call(del, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // Assigning through IStraightInternal reaches the public Length setter, so a
                    // rejected value surfaces as ArgumentOutOfRangeException rather than
                    // COMException.
                    if (IsValid)
                    {
                        ((IStraightInternal)this).Length = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns the name of the segment.
        /// </summary>
        string IMAStraight.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> del = new STAInvoker.STACallWrapper<string>(() => ((IMAStraight)this).Name);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSegmentInternal)this).Name;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> del = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAStraight)this).Name = v);
                    m_STAInvoker.Call(del, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSegmentInternal)this).Name = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns the longitudinal coordinate at the start of the segment.
        /// </summary>
        double IMAStraight.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> del = new STAInvoker.STACallWrapper<double>(() => ((IMAStraight)this).S);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSegmentInternal)this).S;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The type of the segment.
        /// </summary>
        SegmentTypesInternal IMAStraight.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<SegmentTypesInternal> del = new STAInvoker.STACallWrapper<SegmentTypesInternal>(() => ((IMAStraight)this).Type);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseSegmentInternal)this).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Try to makes the passed property observable.
        /// </summary>
        /// <param name="PropertyName">Property name which should be observed.</param>
        /// <returns>An indicator if the registering process is successfull (<c>True</c>) or not (<c>False</c>).</returns>
        bool IMAStraight.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // AddAlias passes a method group to the two-argument wrapper, so PropertyName
                // travels through m_STAInvoker.Call unchanged.
                STAInvoker.STACallWrapper<bool, string> del = new STAInvoker.STACallWrapper<bool, string>(((IMAStraight)this).AddAlias);
                return m_STAInvoker.Call(del, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Alias registration is handled by the IBaseAliasElementInternal
                    // implementation, and its bool result goes back to the COM caller as is.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public StraightAutomation(Segment segment)
            : base(segment)
        {
            // The base constructor has already run with this segment before this check, so a
            // non-straight segment is rejected only after base initialization.
            if (segment.Type != SegmentTypes.Straight)
            {
                throw new ArgumentException("Segment is not of type straight.");
            }

            // The 'as' cast yields null when AbsoluteEndPosition is not a SplineVector, and that
            // null is what the wrapper receives; the wrapper is built once here, not on each read.
            absoluteEndVector = new ReadOnlyVectorAutomation(this.EncapsulatedObject.AbsoluteEndPosition as SplineVector);
        }

        /// <summary>
        /// Overriden so the inner components can be set to null.
        /// </summary>
        protected override void DisableElement()
        {
            // The shared end vector is invalidated first, so any client still holding it stops
            // working together with this segment; then the base class disables the element itself.
            this.absoluteEndVector.IsValid = false;
            base.DisableElement();
        }

        /// <summary>
        /// The length of the segment in m.
        /// </summary>
        [DataPropertyName("Length")]
        public double Length
        {
            get { return this.EncapsulatedObject.Length; }
            set
            {
                // The value is written first and then read back, because the encapsulated segment
                // may store something other than what was requested. Example: requesting 12.0 and
                // reading back 10.0 gives a difference of 2.0, above the MinimalDoubleValue
                // tolerance, so ArgumentOutOfRangeException is thrown, and the stored 10.0 stays
                // because nothing restores the old length.
                this.EncapsulatedObject.Length = value;
                if (Math.Abs(this.EncapsulatedObject.Length - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Absolute end vector.
        /// </summary>
        public IReadOnlyVectorInternal AbsoluteEndVector
        {
            get
            {
                // Returns the field directly, without the invoker, AutomationFlag or IsValid
                // handling that the IMAStraight members use.
                return absoluteEndVector;
            }
        }
    }
}
