/*
 * Wraps a reflector post data object for COM automation clients, exposing its distance to road,
 * initial offset, interval and enabled state. Each interface member first checks whether it runs
 * on the right thread and, if not, replays itself through the STA invoker. On the right thread it
 * opens an AutomationFlag scope, rejects calls once the element has been invalidated, and forwards
 * to the matching public property. The numeric setters write to the data object and then read the
 * value back, so a value that the data object did not store as given surfaces as an
 * ArgumentOutOfRangeException. DisableElement drops the wrapped object when the base invalidates
 * this element.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using System;
    using System.Runtime.InteropServices;

    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
    using torneTec.ModelDesk.Shared.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

    /// <summary>
    /// Reflector post. Required for testing lidar sensors.
    /// </summary>
    [ComDefaultInterface(typeof(IMAReflectorPost))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ReflectorPostAutomation : AliasElement, IMAReflectorPost, IReflectorPostInternal
    {
        /// <summary>
        /// Each wrapper owns its own invoker; the interface members below use it to detect calls
        /// from another thread and re-run them on the thread it targets.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ReflectorPostAutomation"/> class.
        /// </summary>
        /// <param name="reflectorPost">
        /// The reflectorPost element that is encapsulated by this.
        /// </param>
        public ReflectorPostAutomation(ESReflectorPost reflectorPost)
            : base(reflectorPost)
        {
            // A null post is rejected here, so every property can dereference the wrapped object
            // without its own null check until DisableElement clears it.
            if (reflectorPost == null)
            {
                throw new ArgumentNullException("reflectorPost");
            }

            this.encapsulatedObject = reflectorPost;
        }

        /// <summary>
        /// Distance to road in m.
        /// </summary>
        [DataPropertyName("DistanceToRoad")]
        public double Distance
        {
            get
            {
                return this.encapsulatedObject.DistanceToRoad;
            }

            set
            {
                // The value goes into the data object first; the check below decides afterwards
                // whether it was accepted.
                this.encapsulatedObject.DistanceToRoad = value;
                // Reads the stored value back and compares it within a tolerance rather than
                // testing for equality. For example, if 12.5 is requested and the data object
                // keeps 10.0, the difference of 2.5 exceeds MinimalDoubleValue and the setter
                // throws. The adjusted value remains stored when the exception is raised.
                if (Math.Abs(this.encapsulatedObject.DistanceToRoad - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Distance to road out of range.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the initial offset in m. This statement depends on the construction rule
        /// </summary>
        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get
            {
                return this.encapsulatedObject.InitialOffset;
            }

            set
            {
                this.encapsulatedObject.InitialOffset = value;
                // Follows the same write-then-verify rule as Distance: any deviation beyond
                // MinimalDoubleValue between the requested and the stored offset is reported as
                // out of range.
                if (Math.Abs(this.encapsulatedObject.InitialOffset - value)
                    > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Initial offset out of range.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval in m.
        /// </summary>
        [DataPropertyName("Interval")]
        public double Interval
        {
            get
            {
                return this.encapsulatedObject.Interval;
            }

            set
            {
                this.encapsulatedObject.Interval = value;
                // Applies the same read-back tolerance check, so an interval that the data object
                // changes on assignment makes this setter throw.
                if (Math.Abs(this.encapsulatedObject.Interval - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Interval out of range.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the reflector post enabled state.
        /// </summary>
        [DataPropertyName("Enabled")]
        public bool Enabled
        {
            get
            {
                return this.encapsulatedObject.Enabled;
            }

            set
            {
                // A bool cannot be adjusted partially, so no read-back check is made here.
                this.encapsulatedObject.Enabled = value;
            }
        }
        #endregion



        /// <summary>
        /// Called by base before invalidation happens.
        /// Releases the encapsulated object.
        /// </summary>
        protected override void DisableElement()
        {
            // Clears the reference before the base finishes invalidation. After this, the public
            // properties above must not be called; the interface members prevent that by checking
            // IsValid first.
            this.encapsulatedObject = null;

            // Lets the base class carry out its own invalidation steps after this class has
            // released its data object.
            base.DisableElement();
        }



        /// <summary>
        /// Gets or sets the DistanceToRoad property.
        /// </summary>
        /// <value>The distance between item and road.</value>
        double IMAReflectorPost.Distance
        {
            get
            {
                // When called from another thread, the same interface getter is invoked again
                // through the invoker, and that second call takes the branch below on the target
                // thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    return (double)m_STAInvoker.Call(delegate () { return ((IMAReflectorPost)this).Distance; });
                }
                // The AutomationFlag scope is held for the whole call, including the validity
                // check and the property access it guards.
                using (new AutomationFlag())
                {
                    // An invalid element reports a COMException to the automation client instead
                    // of touching the released data object.
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Distance;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Passes the new value as a delegate argument to Call<double>. Nothing is
                    // returned, and the else branch below runs only when no thread switch is
                    // needed.
                    m_STAInvoker.Call<double>(delegate (double newValue) { ((IMAReflectorPost)this).Distance = newValue; }, value);
                }
                else
                {
                    using (new AutomationFlag())
                    {
                        if (IsValid == false)
                        {
                            throw new COMException("Object is invalid.");
                        }
                        // Goes through the public Distance setter, so its range check and its
                        // ArgumentOutOfRangeException also apply to automation callers.
                        Distance = value;
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the Interval property.
        /// </summary>
        /// <value>Interval in m.</value>
        double IMAReflectorPost.Interval
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return (double)m_STAInvoker.Call(delegate () { return ((IMAReflectorPost)this).Interval; });
                }
                using (new AutomationFlag())
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Interval;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<double>(delegate (double newValue) { ((IMAReflectorPost)this).Interval = newValue; }, value);
                }
                else
                {
                    using (new AutomationFlag())
                    {
                        if (IsValid == false)
                        {
                            throw new COMException("Object is invalid.");
                        }
                        Interval = value;
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the Offset property.
        /// </summary>
        /// <value>The initial offset in m. This statement depends on the construction rule</value>
        double IMAReflectorPost.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return (double)m_STAInvoker.Call(delegate () { return ((IMAReflectorPost)this).Offset; });
                }
                using (new AutomationFlag())
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Offset;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<double>(delegate (double newValue) { ((IMAReflectorPost)this).Offset = newValue; }, value);
                }
                else
                {
                    using (new AutomationFlag())
                    {
                        if (IsValid == false)
                        {
                            throw new COMException("Object is invalid.");
                        }
                        Offset = value;
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets the Enabled property.
        /// </summary>
        /// <value>The reflector post enabled state</value>
        bool IMAReflectorPost.Enabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return (bool)m_STAInvoker.Call(delegate () { return ((IMAReflectorPost)this).Enabled; });
                }
                using (new AutomationFlag())
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Enabled;
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Forwards the flag as the delegate argument of Call<bool>, following the same
                    // pattern as the numeric setters.
                    m_STAInvoker.Call<bool>(delegate (bool newValue) { ((IMAReflectorPost)this).Enabled = newValue; }, value);
                }
                else
                {
                    using (new AutomationFlag())
                    {
                        if (IsValid == false)
                        {
                            throw new COMException("Object is invalid.");
                        }
                        Enabled = value;
                    }
                }
            }
        }
        /// <summary>
        /// Alias registration follows the same thread and validity pattern as the properties, but
        /// it forwards to this object's IBaseAliasElementInternal implementation and returns that
        /// result unchanged.
        /// </summary>
        bool IMAReflectorPost.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return (bool)m_STAInvoker.Call(delegate () { return ((IMAReflectorPost)this).AddAlias(PropertyName); });
            }
            using (new AutomationFlag())
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }
                return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
        }
        #region IReflectorPost Internal Members
        /// <summary>
        /// Holds the wrapped data object, set once in the constructor and cleared in
        /// DisableElement; it is the only source for all property values.
        /// </summary>
        private ESReflectorPost encapsulatedObject;
        #endregion
    }
}
