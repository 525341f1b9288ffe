/*
 * Exposes a road-network Junction to COM clients as an automation object. Each IMAJunction member
 * is implemented explicitly and follows one pattern. When m_STAInvoker reports a call from the
 * wrong thread, the member re-enters itself through the invoker. Otherwise it opens an
 * AutomationFlag scope, checks IsValid, and forwards to a public internal-interface member. That
 * member either reads or writes the encapsulated Junction or returns one of the child automation
 * wrappers built in the constructor. DisableElement marks each of those wrappers invalid and
 * clears the junction reference before handing over to the base class.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using System;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach this object only through its interfaces, with IMAJunction as the default one.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IMAJunction))]
    public class JunctionAutomation : RoadNetworkElementAutomation, IMAJunction, IJunctionInternal, IRoadNetworkElementInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Every IMAJunction member asks this per-instance invoker whether the current thread needs
        /// marshalling. If it does, the member routes the same call through it instead of touching
        /// the junction directly.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// The child wrappers below are each created once in the constructor, and the same instance
        /// is returned on every access. DisableElement invalidates all ten of them together, so a
        /// new child field must be added to both places.
        /// </summary>
        private JunctionConnectionPointsAutomation connectionPoints;
        private JunctionStartParameterAutomation startParameterAutomation;
        private JunctionReferencePointAutomation referencePointAutomation;
        private JunctionSurfacesAutomation surfacesAutomation;
        private JunctionTrafficObjectsAutomation trafficObjectAutomation;
        private SurfacePropertiesAutomation surfacePropertiesAutomation;
        private PositionMarkersAutomation positionMarkers;
        private BordersAutomation borders;
        private ShapesAutomation shapes;
        private JunctionV2XPropertiesAutomation v2X;

        /// <summary>
        /// Builds every child wrapper from parts of the given junction, so each wrapper sees the
        /// same underlying model object as this element.
        /// </summary>
        public JunctionAutomation(Junction junction)
            : base(junction)
        {
            // The child construction below dereferences junction repeatedly, so a null argument is
            // rejected here as an ArgumentNullException.
            if (junction == null)
                throw new ArgumentNullException("junction");

            // This must be assigned before the positionMarkers line, which reads
            // EncapsulatedObject rather than the junction parameter.
            this.EncapsulatedObject = junction;

            connectionPoints = new JunctionConnectionPointsAutomation(junction.JunctionConnectionPoints, this);
            // The 'as' cast yields null when ReferencePoint is not a JunctionPosition. The
            // start-parameter wrapper and the reference-point wrapper on the next line receive the
            // same JunctionPosition object.
            startParameterAutomation = new JunctionStartParameterAutomation(junction.ReferencePoint as JunctionPosition);
            referencePointAutomation = new JunctionReferencePointAutomation(junction.ReferencePoint as JunctionPosition);
            surfacesAutomation = new JunctionSurfacesAutomation(junction.Maps);
            // As with the reference point, a SurfaceCondition that is not a Surface reaches the
            // wrapper as null.
            surfacePropertiesAutomation = new SurfacePropertiesAutomation(junction.SurfaceCondition as Surface);
            trafficObjectAutomation = new JunctionTrafficObjectsAutomation(junction);
            positionMarkers = new PositionMarkersAutomation(EncapsulatedObject);
            // Borders are built from the junction's connection-point collection rather than from
            // the junction itself.
            borders = new BordersAutomation(junction.JunctionConnectionPoints);
            shapes = new ShapesAutomation(junction);
            v2X = new JunctionV2XPropertiesAutomation(junction);
        }

        /// <summary>
        /// Returns the wrapper created in the constructor. The explicit
        /// IMAJunction.ConnectionPoints reaches it through IRoadNetworkElementInternal and casts it
        /// to the COM interface.
        /// </summary>
        public override IConnectionPointsInternal ConnectionPoints
        {
            get { return connectionPoints; }
        }

        /// <summary>
        /// Set to null by DisableElement. The public members further down dereference it without a
        /// null check.
        /// </summary>
        internal Junction EncapsulatedObject { get; private set; }

        /// <summary>
        /// Template for every IMAJunction member in this class. Off the STA thread, the lambda
        /// calls this same explicit member through the invoker, so on the STA thread the second
        /// call takes the else branch. IRoadNetworkElementInternal.Author is not declared in this
        /// class, so its implementation is inherited from the base class.
        /// </summary>
        string IMAJunction.Author
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Casting to IMAJunction makes the lambda call the explicit implementation
                    // again rather than a class member of the same name.
                    STAInvoker.STACallWrapper<string> caller = () => ((IMAJunction)this).Author;
                    return m_STAInvoker.Call<string>(caller);
                }
                else
                {
                    // The flag is disposed when the using block exits, including when the
                    // COMException below is thrown or the forwarded call fails.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).Author;
                        }
                        else
                        {
                            // An element that is no longer valid reports failure to COM callers
                            // through this exception, with the message "Object is invalid.".
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use the void wrapper that takes one argument, so the incoming value
                    // is passed through the invoker explicitly instead of being captured.
                    STAInvoker.STACallWrapperVoid<string> caller = v => ((IMAJunction)this).Author = v;
                    m_STAInvoker.Call<string>(caller, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkElementInternal)this).Author = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the public AutomaticAdaptionEnabled below. If the junction does not keep the
        /// written value, that setter's ArgumentOutOfRangeException propagates out of this setter.
        /// </summary>
        bool IMAJunction.AutomaticAdaptionEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> caller = () => ((IMAJunction)this).AutomaticAdaptionEnabled;
                    return m_STAInvoker.Call<bool>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IJunctionInternal)this).AutomaticAdaptionEnabled;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> caller = v => ((IMAJunction)this).AutomaticAdaptionEnabled = v;
                    m_STAInvoker.Call<bool>(caller, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IJunctionInternal)this).AutomaticAdaptionEnabled = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the borders wrapper from the constructor. The explicit cast requires that
        /// wrapper to implement IMABorders as well as IBordersInternal.
        /// </summary>
        IMABorders IMAJunction.Borders
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMABorders> caller = () => ((IMAJunction)this).Borders;
                    return m_STAInvoker.Call<IMABorders>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMABorders)(this as IJunctionInternal).Borders;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reached through IRoadNetworkElementInternal, whose ConnectionPoints this class overrides
        /// to return its own connectionPoints field.
        /// </summary>
        IMAConnectionPoints IMAJunction.ConnectionPoints
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAConnectionPoints> caller = () => ((IMAJunction)this).ConnectionPoints;
                    return m_STAInvoker.Call<IMAConnectionPoints>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAConnectionPoints)(this as IRoadNetworkElementInternal).ConnectionPoints;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only and has no setter, so COM clients cannot change the creation date through this
        /// interface.
        /// </summary>
        string IMAJunction.CreationDate
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> caller = () => ((IMAJunction)this).CreationDate;
                    return m_STAInvoker.Call<string>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).CreationDate;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read and write both go to the inherited IRoadNetworkElementInternal.Description, using
        /// the same thread and validity pattern as Author.
        /// </summary>
        string IMAJunction.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> caller = () => ((IMAJunction)this).Description;
                    return m_STAInvoker.Call<string>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).Description;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> caller = v => ((IMAJunction)this).Description = v;
                    m_STAInvoker.Call<string>(caller, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkElementInternal)this).Description = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports the public IsConsistent below, which depends only on whether the junction lists
        /// any invalid paths.
        /// </summary>
        bool IMAJunction.IsConsistent
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> caller = () => ((IMAJunction)this).IsConsistent;
                    return m_STAInvoker.Call<bool>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IJunctionInternal)this).IsConsistent;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the single surface-properties wrapper built from SurfaceCondition. This differs
        /// from Surface, which wraps the junction's Maps.
        /// </summary>
        IMASurfaceProperties IMAJunction.JunctionSurface
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASurfaceProperties> caller = () => ((IMAJunction)this).JunctionSurface;
                    return m_STAInvoker.Call<IMASurfaceProperties>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMASurfaceProperties)(this as IJunctionInternal).JunctionSurface;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Name is stored through the inherited IRoadNetworkElementInternal implementation. This
        /// setter adds only thread marshalling and the validity check.
        /// </summary>
        string IMAJunction.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> caller = () => ((IMAJunction)this).Name;
                    return m_STAInvoker.Call<string>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).Name;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> caller = v => ((IMAJunction)this).Name = v;
                    m_STAInvoker.Call<string>(caller, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkElementInternal)this).Name = value;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the traffic-objects wrapper, cast to the COM environment-objects interface.
        /// </summary>
        IMAJunctionEnvironmentObjects IMAJunction.Objects
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAJunctionEnvironmentObjects> caller = () => ((IMAJunction)this).Objects;
                    return m_STAInvoker.Call<IMAJunctionEnvironmentObjects>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAJunctionEnvironmentObjects)(this as IJunctionInternal).Objects;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the position-markers wrapper created from EncapsulatedObject in the constructor.
        /// </summary>
        IMAPositionMarkers IMAJunction.PositionMarker
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAPositionMarkers> caller = () => ((IMAJunction)this).PositionMarker;
                    return m_STAInvoker.Call<IMAPositionMarkers>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAPositionMarkers)(this as IJunctionInternal).PositionMarker;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reference-point wrapper shares its JunctionPosition with the StartParameter wrapper,
        /// so changes seen through one concern the same position object.
        /// </summary>
        IMAJunctionReferencePoint IMAJunction.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAJunctionReferencePoint> caller = () => ((IMAJunction)this).ReferencePoint;
                    return m_STAInvoker.Call<IMAJunctionReferencePoint>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAJunctionReferencePoint)(this as IJunctionInternal).ReferencePoint;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the shapes wrapper created from the whole junction.
        /// </summary>
        IMAShapes IMAJunction.Shapes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAShapes> caller = () => ((IMAJunction)this).Shapes;
                    return m_STAInvoker.Call<IMAShapes>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAShapes)(this as IJunctionInternal).Shapes;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the start-parameter wrapper, which was built from the same JunctionPosition as
        /// ReferencePoint.
        /// </summary>
        IMAJunctionStartParameter IMAJunction.StartParameter
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAJunctionStartParameter> caller = () => ((IMAJunction)this).StartParameter;
                    return m_STAInvoker.Call<IMAJunctionStartParameter>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAJunctionStartParameter)(this as IJunctionInternal).StartParameter;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reaches the Surface override below through IRoadNetworkElementInternal and returns the
        /// wrapper around junction.Maps.
        /// </summary>
        IMASurfaces IMAJunction.Surface
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASurfaces> caller = () => ((IMAJunction)this).Surface;
                    return m_STAInvoker.Call<IMASurfaces>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMASurfaces)(this as IRoadNetworkElementInternal).Surface;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The element type comes from the inherited IRoadNetworkElementInternal implementation. No
        /// value is computed in this class.
        /// </summary>
        RoadNetworkElementTypesInternal IMAJunction.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<RoadNetworkElementTypesInternal> caller = () => ((IMAJunction)this).Type;
                    return m_STAInvoker.Call<RoadNetworkElementTypesInternal>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).Type;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the V2X wrapper built from the junction in the constructor.
        /// </summary>
        IMAJunctionV2XProperties IMAJunction.V2X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAJunctionV2XProperties> caller = () => ((IMAJunction)this).V2X;
                    return m_STAInvoker.Call<IMAJunctionV2XProperties>(caller);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAJunctionV2XProperties)(this as IJunctionInternal).V2X;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Methods pass a method group instead of a lambda. The invoker therefore calls this same
        /// explicit method again on the STA thread.
        /// </summary>
        void IMAJunction.AdaptProperties()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid caller = ((IMAJunction)this).AdaptProperties;
                m_STAInvoker.Call(caller);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IJunctionInternal)this).AdaptProperties();
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// AddAlias is implemented by the inherited IBaseAliasElementInternal code. This method
        /// only adds marshalling and the validity check, passing PropertyName through unchanged.
        /// </summary>
        bool IMAJunction.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> caller = ((IMAJunction)this).AddAlias;
                return m_STAInvoker.Call<bool, string>(caller, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The boolean result comes straight from the junction model's own FindValidReferencePoint.
        /// </summary>
        bool IMAJunction.FindValidReferencePoint()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> caller = ((IMAJunction)this).FindValidReferencePoint;
                return m_STAInvoker.Call<bool>(caller);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IJunctionInternal)this).FindValidReferencePoint();
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Both coordinates are marshalled together through the three-parameter wrapper. The result
        /// is whatever the public MoveReferencePoint below decides.
        /// </summary>
        bool IMAJunction.MoveReferencePoint(double X, double Y)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, double, double> caller = ((IMAJunction)this).MoveReferencePoint;
                return m_STAInvoker.Call<bool, double, double>(caller, X, Y);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IJunctionInternal)this).MoveReferencePoint(X, Y);
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Lane-link resetting is inherited through IRoadNetworkElementInternal.
        /// </summary>
        void IMAJunction.ResetLaneLinksToDefault()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid caller = ((IMAJunction)this).ResetLaneLinksToDefault;
                m_STAInvoker.Call(caller);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IRoadNetworkElementInternal)this).ResetLaneLinksToDefault();
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Invalidates every child wrapper before clearing EncapsulatedObject and then calls the
        /// base implementation. Callers that still hold a child wrapper see it marked invalid even
        /// though the wrapper object itself stays alive.
        /// </summary>
        protected override void DisableElement()
        {
            startParameterAutomation.IsValid = false;
            surfacesAutomation.IsValid = false;
            surfacePropertiesAutomation.IsValid = false;
            trafficObjectAutomation.IsValid = false;
            connectionPoints.IsValid = false;
            positionMarkers.IsValid = false;
            borders.IsValid = false;
            shapes.IsValid = false;
            referencePointAutomation.IsValid = false;
            v2X.IsValid = false;
            // After this, the public members that read EncapsulatedObject have no junction to work
            // on.
            EncapsulatedObject = null;

            base.DisableElement();
        }

        public override ISurfacesInternal Surface
        {
            get { return surfacesAutomation; }
        }

        public IJunctionEnvironmentObjectsInternal Objects
        {
            get { return trafficObjectAutomation; }
        }

        /// <summary>
        /// True only for an empty InvalidPath collection. For example, two entries make it false.
        /// </summary>
        public bool IsConsistent
        {
            get { return EncapsulatedObject.InvalidPath.Count == 0; }
        }

        public bool FindValidReferencePoint()
        {
            return EncapsulatedObject.FindValidReferencePoint();
        }

        /// <summary>
        /// The junction may place the reference point somewhere other than requested, so the method
        /// reads the position back afterwards. It returns true only when both X and Y differ from
        /// the request by strictly less than MinimalDoubleValue. For example, with a tolerance of
        /// 0.001, a request of (10, 5) that ends at (10, 5.2) gives a Y difference of 0.2, so the
        /// result is false.
        /// </summary>
        public bool MoveReferencePoint(double X, double Y)
        {
            EncapsulatedObject.MoveReferencePoint(X, Y);
            if (Math.Abs(EncapsulatedObject.ReferencePoint.X - X) < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue &&
                Math.Abs(EncapsulatedObject.ReferencePoint.Y - Y) < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Triggers the junction's explicit adaption directly. The AutomaticAdaptionEnabled setting
        /// is not consulted here.
        /// </summary>
        public void AdaptProperties()
        {
            EncapsulatedObject.ExplicitAdaptJunctionProperties();
        }

        /// <summary>
        /// Returns the surface-properties wrapper, which is separate from the Maps-based Surface
        /// wrapper.
        /// </summary>
        public ISurfacePropertiesInternal JunctionSurface
        {
            get { return surfacePropertiesAutomation; }
        }

        public IJunctionStartParameterInternal StartParameter
        {
            get { return startParameterAutomation; }
        }

        public IJunctionReferencePointInternal ReferencePoint
        {
            get { return referencePointAutomation; }
        }

        public IBordersInternal Borders
        {
            get { return borders; }
        }

        public IPositionMarkersInternal PositionMarker
        {
            get { return positionMarkers; }
        }

        public IShapesInternal Shapes
        {
            get { return shapes; }
        }

        /// <summary>
        /// The getter reads the junction's AutomaticAdaption flag directly.
        /// </summary>
        public bool AutomaticAdaptionEnabled
        {
            get
            {
                return EncapsulatedObject.AutomaticAdaption;
            }
            set
            {
                // set this value and check it
                EncapsulatedObject.AutomaticAdaption = value;
                // The junction may decline the new value. If the read-back differs, the caller
                // gets an ArgumentOutOfRangeException without a message, and the flag stays at
                // whatever the junction kept.
                if (EncapsulatedObject.AutomaticAdaption != value)
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IJunctionV2XPropertiesInternal V2X
        {
            get { return v2X; }
        }
    }
}
