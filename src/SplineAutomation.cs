/*
 * Wraps a road-scenario spline segment as a COM-visible automation object. The constructor rejects
 * non-spline segments. It builds wrappers for the relative end vector, the absolute end vector and
 * the spline parameters, then subscribes to the segment's PropertyChanged. Each explicit IMASpline
 * member follows the same pattern. If m_STAInvoker reports InvokeRequired, it binds a delegate to
 * itself by name and re-dispatches through the invoker. Otherwise, inside an AutomationFlag scope,
 * it checks IsValid and forwards to the public ISplineInternal members or the base internal
 * interfaces, throwing COMException when invalid. DisableElement undoes the subscription and
 * invalidates the child wrappers, and the change handler repoints the vector wrappers when the
 * model replaces a vector.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using ScenarioData = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

    /// <summary>
    /// Access for individual spline segments.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMASpline))]
    [ClassInterface(ClassInterfaceType.None)]
    public class SplineAutomation : SegmentAutomation, IMASpline, ISplineInternal
    {
        #region Fields

        /// <summary>
        /// Access for the absolute end vector.
        /// </summary>
        private readonly VectorAutomation absoluteEndVector;

        /// <summary>
        /// Access for the relative end vector.
        /// </summary>
        private readonly VectorAutomation relativeEndVector;

        /// <summary>
        /// Access for the spline parameters.
        /// </summary>
        private readonly SplineParametersAutomation splineParameters;

        /// <summary>
        /// Provides support for STA compatability.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SplineAutomation"/> class.
        /// </summary>
        /// <param name="segment">The segment.</param>
        public SplineAutomation(ScenarioData.Segment segment)
            : base(segment)
        {
            // The base constructor has already run with this segment by the time this check
            // executes. Every later cast of EncapsulatedObject to ScenarioData.Spline relies on
            // this check passing.
            if (segment.Type != ScenarioData.Interfaces.SegmentTypes.Spline)
            {
                // A segment of any other type leaves the object unusable, because construction
                // aborts here before the child wrappers exist.
                throw new ArgumentException("Segment is not of type spline.");
            }

            // The as-cast yields null if the model's vector is not a SplineVector. This wrapper
            // object is created once and later repointed with ChangeObject rather than replaced,
            // so references already handed out keep tracking the current vector.
            this.relativeEndVector = new VectorAutomation(((ScenarioData.Spline)this.EncapsulatedObject).RelativeEndVector as ScenarioData.SplineVector);
            // Built the same way as the relative wrapper and likewise rebound only by
            // EncapsulatedObjectOnPropertyChanged when the model reports "AbsoluteEndVector".
            this.absoluteEndVector = new VectorAutomation(((ScenarioData.Spline)this.EncapsulatedObject).AbsoluteEndVector as ScenarioData.SplineVector);

            // The parameters wrapper gets the spline itself and is never rebound by the change
            // handler. The PropertyChanged subscription comes after all three wrappers are
            // assigned, so the handler never sees an unset field.
            this.splineParameters = new SplineParametersAutomation((ScenarioData.Spline)this.EncapsulatedObject);

            ((ScenarioData.Element)this.EncapsulatedObject).PropertyChanged += this.EncapsulatedObjectOnPropertyChanged;
        }

        /// <summary>
        /// Disables the AutomationData.Element, delete all handolers.
        /// </summary>
        protected override void DisableElement()
        {
            ((ScenarioData.Element)this.EncapsulatedObject).PropertyChanged -= this.EncapsulatedObjectOnPropertyChanged;
            // The handler is detached first, so no later model event can rebind a vector wrapper
            // after the object has been disabled. Each child wrapper is then marked invalid
            // together with this one.
            this.relativeEndVector.IsValid = false;
            this.absoluteEndVector.IsValid = false;
            this.splineParameters.IsValid = false;

            // The base disable runs last, after this class has released its own handler and child
            // wrappers.
            base.DisableElement();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the absolute end vector of the spline segment.
        /// </summary>
        /// <value>
        /// The absolute end vector.
        /// </value>
        IMAVector IMASpline.AbsoluteEndVector
        {
            get
            {
                // The delegate is bound by the metadata name of the explicit interface getter.
                // Renaming the interface, its namespace or the property breaks this only at run
                // time, when CreateDelegate cannot find the method.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<IMAVector>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IMAVector>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_AbsoluteEndVector");
                    // The invoker calls the delegate, which re-enters this same getter. The getter
                    // then takes the direct path below when InvokeRequired is false.
                    return this.m_STAInvoker.Call<IMAVector>(d);
                }

                // The AutomationFlag is disposed on every exit from this block, including the
                // COMException path.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Each call returns the same wrapper instance, whose target vector may
                        // have been swapped by the change handler.
                        return this.absoluteEndVector;
                    }

                    // Reached after DisableElement or whenever IsValid is false. COM clients see
                    // this as a failed call.
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the absolute start vector of the spline segment.
        /// </summary>
        /// <value>
        /// The absolute start vector.
        /// </value>
        IMAReadOnlyVector IMASpline.AbsoluteStartVector
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The start vector has no dedicated field here. It is read on each call from
                    // the base segment through IBaseSegmentInternal.
                    var d = (STAInvoker.STACallWrapper<IMAReadOnlyVector>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IMAReadOnlyVector>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_AbsoluteStartVector");
                    return this.m_STAInvoker.Call<IMAReadOnlyVector>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The cast assumes the internal start vector also implements
                        // IMAReadOnlyVector; otherwise an InvalidCastException is raised instead
                        // of a COMException.
                        return (IMAReadOnlyVector)((IBaseSegmentInternal)this).AbsoluteStartVector;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the definition type of the spline segment.
        /// </summary>
        /// <value>
        /// The defintion type.
        /// </value>
        SplineDefinitionTypesInternal IMASpline.DefintionType
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<SplineDefinitionTypesInternal>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<SplineDefinitionTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_DefintionType");
                    return this.m_STAInvoker.Call<SplineDefinitionTypesInternal>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Forwards to the public DefintionType, whose getter throws
                        // ArgumentOutOfRangeException for any model spline type other than the two
                        // it maps.
                        return this.DefintionType;
                    }

                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapperVoid<SplineDefinitionTypesInternal>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<SplineDefinitionTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.set_DefintionType");
                    // The setter variant passes the value through the invoker, and the delegate
                    // re-enters this setter.
                    this.m_STAInvoker.Call<SplineDefinitionTypesInternal>(d, value);
                    // This return keeps the direct path below from also running on the calling
                    // side after the dispatched call.
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The public setter translates the enum into the model's spline type and
                        // throws for unmapped values while the AutomationFlag is still active.
                        this.DefintionType = value;
                        return;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the index of the MASegment inside the segment chain.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        int IMASpline.Index
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_Index");
                    return this.m_STAInvoker.Call<int>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Index, IsConsistent, Name, S and Type come from the base segment through
                        // IBaseSegmentInternal, not from any spline-specific state.
                        return ((IBaseSegmentInternal)this).Index;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is consistent.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is consistent; otherwise, <c>false</c>.
        /// </value>
        bool IMASpline.IsConsistent
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_IsConsistent");
                    return this.m_STAInvoker.Call<bool>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Forwards to the base segment's internal consistency flag; nothing is
                        // recomputed here.
                        return ((IBaseSegmentInternal)this).IsConsistent;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the length of the spline segment.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        double IMASpline.Length
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_Length");
                    return this.m_STAInvoker.Call<double>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Uses the public Length getter, which reads straight from the model
                        // without the invoker or IsValid checks.
                        return this.Length;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the SplineSegment.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string IMASpline.Name
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_Name");
                    return this.m_STAInvoker.Call<string>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Same dispatch pattern as the other getters, with the name held by the
                        // base segment.
                        return ((IBaseSegmentInternal)this).Name;
                    }

                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.set_Name");
                    // The string value travels with the dispatched call, and the delegate
                    // re-enters this setter with it.
                    this.m_STAInvoker.Call<string>(d, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((IBaseSegmentInternal)this).Name = value;
                        // Returning here prevents falling through to the invalid-object exception
                        // after a successful set.
                        return;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        IMASplineParameters IMASpline.Parameters
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<IMASplineParameters>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IMASplineParameters>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_Parameters");
                    return this.m_STAInvoker.Call<IMASplineParameters>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The internal parameters wrapper is cast to the COM interface. This works
                        // only if SplineParametersAutomation implements IMASplineParameters.
                        return (IMASplineParameters)this.Parameters;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the relative end vector of the spline segment.
        /// </summary>
        /// <value>
        /// The relative end vector.
        /// </value>
        IMAVector IMASpline.RelativeEndVector
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<IMAVector>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IMAVector>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_RelativeEndVector");
                    return this.m_STAInvoker.Call<IMAVector>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Like AbsoluteEndVector, this returns the long-lived wrapper that the
                        // change handler repoints.
                        return this.relativeEndVector;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the S index for the start position of the spline segment.
        /// </summary>
        /// <value>
        /// The s.
        /// </value>
        double IMASpline.S
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_S");
                    return this.m_STAInvoker.Call<double>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The start position along the road comes from the base segment, not from
                        // this class.
                        return ((IBaseSegmentInternal)this).S;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the type of the segment.
        /// </summary>
        /// <value>
        /// The type of the segment.
        /// </value>
        SegmentTypesInternal IMASpline.Type
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<SegmentTypesInternal>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<SegmentTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.get_Type");
                    return this.m_STAInvoker.Call<SegmentTypesInternal>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Reports the base segment's type. After the constructor check, this
                        // wrapper is only ever created for spline segments.
                        return ((IBaseSegmentInternal)this).Type;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add an Alias for the AliasSourceProperty to the returned AliasSpecificationManager.
        /// </summary>
        /// <param name="PropertyName">The property name.</param>
        /// <returns><c>true</c> if the alias could be added, <c>false</c> if not (e.g. if its already linked).</returns>
        bool IMASpline.AddAlias(string PropertyName)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                var d = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(
                    typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMASpline.AddAlias");
                // The two-argument wrapper carries PropertyName through the invoker, and the
                // result is returned as the method's own result.
                return this.m_STAInvoker.Call<bool, string>(d, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // Alias handling lives in the base class through IBaseAliasElementInternal;
                    // this method only adds dispatch and the validity check.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }

                throw new COMException("Object is invalid.");
            }
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// Handles the changed properties of the encapsulated object.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyChangedEventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void EncapsulatedObjectOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only the two end-vector names are handled. Every other property change, including
            // "Length", is ignored here, because those values are read live from the model.
            if (propertyChangedEventArgs.PropertyName.Equals("RelativeEndVector"))
            {
                // The model has replaced its vector object, so the existing wrapper is repointed
                // rather than recreated. Client references to relativeEndVector then see the new
                // vector.
                this.relativeEndVector.ChangeObject(((ScenarioData.Spline)this.EncapsulatedObject).RelativeEndVector as ScenarioData.SplineVector);
            }
            else if (propertyChangedEventArgs.PropertyName.Equals("AbsoluteEndVector"))
            {
                // Same rebinding for the absolute end vector. The as-cast passes null if the new
                // vector is not a SplineVector.
                this.absoluteEndVector.ChangeObject(((ScenarioData.Spline)this.EncapsulatedObject).AbsoluteEndVector as ScenarioData.SplineVector);
            }

            return;
        }

        #endregion

        #region ISplineInternal

        /// <summary>
        /// Gets or sets the length of the segment.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        [DataPropertyName("Length")]
        public double Length
        {
            get
            {
                // Read directly from the model with no invoker or validity check. The COM Length
                // getter adds those around this call.
                return ((ScenarioData.AppendableItem)this.EncapsulatedObject).Length;
            }

            set
            {
                ((ScenarioData.AppendableItem)this.EncapsulatedObject).Length = value;

                // The value is read back after assignment because the model may store something
                // other than what was requested. For example, setting 50 when the model stores 40
                // gives a difference of 10, above MinimalDoubleValue, so this throws while the
                // stored length stays 40.
                if (Math.Abs(((ScenarioData.AppendableItem)this.EncapsulatedObject).Length - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    // The exception is raised after the assignment, so nothing is rolled back.
                    // Callers must reread Length to learn what was kept.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gets the relative end vector of the spline segment.
        /// </summary>
        /// <value>
        /// The relative end vector.
        /// </value>
        public IVectorInternal RelativeEndVector
        {
            // The internal accessors return the wrappers without dispatch or IsValid checks; only
            // the explicit IMASpline members add those.
            get { return this.relativeEndVector; }
        }

        /// <summary>
        /// Gets the absolute end vector of the spline segment.
        /// </summary>
        /// <value>
        /// The absolute end vector.
        /// </value>
        public IVectorInternal AbsoluteEndVector
        {
            // Returns the same object that IMASpline.AbsoluteEndVector hands to COM clients.
            get { return this.absoluteEndVector; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public ISplineParametersInternal Parameters
        {
            // Exposes the parameters wrapper typed as ISplineParametersInternal; the COM member
            // casts it to IMASplineParameters.
            get { return this.splineParameters; }
        }

        /// <summary>
        /// Gets or sets the definition type of the spline segment.
        /// </summary>
        /// <value>
        /// The defintion of the splinen.
        /// </value>
        public SplineDefinitionTypesInternal DefintionType
        {
            get
            {
                // Maps the model's spline type one-to-one onto the automation enum. For example, a
                // model value of StaticAfterCalculation fails this test and is caught by the next
                // one.
                if (((ScenarioData.Spline)this.EncapsulatedObject).TypeOfSplineCalculation == ScenarioData.Interfaces.SplineTypes.DynamicDurringCalculation)
                {
                    return SplineDefinitionTypesInternal.DynamicDurringCalculation;
                }

                if (((ScenarioData.Spline)this.EncapsulatedObject).TypeOfSplineCalculation == ScenarioData.Interfaces.SplineTypes.StaticAfterCalculation)
                {
                    return SplineDefinitionTypesInternal.StaticAfterCalculation;
                }

                // Any model spline type besides the two mapped ones ends here, so adding a model
                // value requires extending this mapping.
                throw new ArgumentOutOfRangeException();
            }

            set
            {
                // The setter mirrors the getter's mapping in the opposite direction, writing the
                // model's spline type.
                if (value == SplineDefinitionTypesInternal.DynamicDurringCalculation)
                {
                    ((ScenarioData.Spline)this.EncapsulatedObject).TypeOfSplineCalculation = ScenarioData.Interfaces.SplineTypes.DynamicDurringCalculation;
                }
                else if (value == SplineDefinitionTypesInternal.StaticAfterCalculation)
                {
                    ((ScenarioData.Spline)this.EncapsulatedObject).TypeOfSplineCalculation = ScenarioData.Interfaces.SplineTypes.StaticAfterCalculation;
                }
                else
                {
                    // An enum value outside the two mapped ones is rejected without touching the
                    // model, so the previous definition type is kept.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        #endregion
    }
}
