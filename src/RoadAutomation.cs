/*
 * Exposes a scenario road to COM automation clients through IMARoad and to in-process callers
 * through IRoadInternal and the other internal interfaces. The constructor wraps each part of the
 * road (segments, lane sections, height and slope profiles, surfaces, objects, markers, shapes,
 * connection points) in its own automation object and keeps that instance for the wrapper's
 * lifetime. Every explicit IMARoad member follows one pattern. If m_STAInvoker reports
 * InvokeRequired, the member re-enters itself through a delegate. Otherwise it sets an
 * AutomationFlag, checks IsValid and forwards to the matching internal member. DisableElement ends
 * the lifetime: it unhooks the road's change event, flags every child wrapper invalid and drops
 * the road.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using System.Runtime.InteropServices;
using ScenarioRoad = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so COM clients reach
    /// this object through the interfaces it implements, and IMARoad is the default one that
    /// late-bound callers see.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMARoad))]
    public class RoadAutomation : RoadNetworkElementAutomation, IMARoad, IRoadInternal, IBaseAliasElementInternal, IRoadNetworkElementInternal
    {
        #region encapsulated and automation objects

        /// <summary>
        /// Child wrappers are created once in the constructor and never reassigned. The internal
        /// getters below return these same instances, so a caller that obtained one earlier still
        /// holds it after DisableElement, which is why each is flagged invalid there.
        /// </summary>
        private StartParameterAutomation startParameterAutomation;
        /// <summary>
        /// Unlike the other children, connection points are also given this wrapper as a second
        /// constructor argument.
        /// </summary>
        private RoadConnectionPointsAutomation connectionPoints;
        private RoadSurfacesAutomation surfacesAutomation;
        /// <summary>
        /// Built from the whole road rather than from one of its collections.
        /// </summary>
        private RoadTrafficObjectsAutomation trafficObjectAutomation;
        private SurfacePropertiesAutomation surfacePropertiesAutomation;
        private LaneSectionsAutomation laneSectionsAutomation;
        private SegmentsAutomation segmentsAutomation;
        private SceneriesAutomation sceneriesAutomation;
        private HeightProfileAutomation heightProfileAutomation;
        private LateralSlopeProfileAutomation lateralSlopeAutomation;
        /// <summary>
        /// Receives the whole encapsulated road, as trafficObjectAutomation and shapes do.
        /// </summary>
        private PositionMarkersAutomation positionMarkers;
        private ShapesAutomation shapes;

        #endregion encapsulated and automation objects

        // main STAInvoker
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region element automation details

        /// <summary>
        /// Builds all child wrappers eagerly, so every getter that returns one of the fields above
        /// yields a non-null object for as long as this wrapper exists. A null road is rejected
        /// with ArgumentNullException before any of its members are read.
        /// </summary>
        public RoadAutomation(ScenarioRoad.Road road)
            : base(road)
        {
            if (road == null)
            {
                throw new System.ArgumentNullException(nameof(road));
            }

            // Stored in this class's own EncapsulatedObject, which hides the base member with the
            // concrete road type. The wrappers below can therefore reach road-specific collections
            // such as Segments, LaneSections and Heights without casting.
            this.EncapsulatedObject = road;
            // The handler keeps lane sections in step with LineInterpretation. DisableElement
            // removes it again; while subscribed, the road's event list keeps this wrapper
            // reachable.
            this.EncapsulatedObject.PropertyChanged += this.Road_PropertyChanged;

            this.connectionPoints = new RoadConnectionPointsAutomation(this.EncapsulatedObject.ConnectionPointsExtended, this);
            // Both arguments use as-casts. If the road's start parameter or the segments' start
            // parameter has another runtime type, null is passed to StartParameterAutomation
            // instead of an exception being thrown here.
            this.startParameterAutomation = new StartParameterAutomation(this.EncapsulatedObject.RoadStartParameter as ScenarioRoad.RoadStartParameter, this.EncapsulatedObject.Segments.StartParameter as ScenarioRoad.SplineVector);
            this.surfacesAutomation = new RoadSurfacesAutomation(road.Maps);
            this.surfacePropertiesAutomation = new SurfacePropertiesAutomation(this.EncapsulatedObject.SurfaceCondition as ScenarioRoad.Surface);
            this.trafficObjectAutomation = new RoadTrafficObjectsAutomation(road);
            // Lane sections receive the current LineInterpretation value at construction. Later
            // changes reach them only through Road_PropertyChanged, so the subscription above and
            // this argument together keep them in step.
            this.laneSectionsAutomation = new LaneSectionsAutomation(road.LaneSections, this.EncapsulatedObject.LineInterpretation);
            this.segmentsAutomation = new SegmentsAutomation(road.Segments);
            this.sceneriesAutomation = new SceneriesAutomation(road.EnvironmentSections);
            this.heightProfileAutomation = new HeightProfileAutomation(road.Heights);
            this.lateralSlopeAutomation = new LateralSlopeProfileAutomation(road.LateralSlopes);
            this.positionMarkers = new PositionMarkersAutomation(this.EncapsulatedObject);
            // Shapes and traffic objects take the road itself, while segments, sceneries, heights
            // and lateral slopes take one collection each.
            this.shapes = new ShapesAutomation(road);
        }

        #endregion element automation details

        #region internal members

        /// <summary>
        /// Gets the encapsulated road object wrapped by this automation.
        /// </summary>
        public new ScenarioRoad.Road EncapsulatedObject { get; private set; }

        /// <summary>
        /// Gets the connection points description for this road.
        /// </summary>
        public override IConnectionPointsInternal ConnectionPoints
        {
            // Returns the concrete connection-points wrapper through the internal interface. The
            // IMARoad getter casts this same object to IMAConnectionPoints.
            get { return this.connectionPoints; }
        }

        /// <summary>
        /// Gets the surface description for this road.
        /// </summary>
        public override ISurfacesInternal Surface
        {
            // Returns the surfaces wrapper built from road.Maps. The IMARoad Surface getter
            // reaches it through this override and casts it to IMASurfaces.
            get { return this.surfacesAutomation; }
        }

        /// <summary>
        /// Tears down in a fixed order: unsubscribe, invalidate the children, drop the road, then
        /// run the base cleanup.
        /// </summary>
        protected override void DisableElement()
        {
            // Removed while EncapsulatedObject is still set. Road_PropertyChanged reads
            // EncapsulatedObject, so a LineInterpretation change raised after the road is dropped
            // would otherwise dereference null.
            this.EncapsulatedObject.PropertyChanged -= this.Road_PropertyChanged;
            // Each child is flagged on its own, because callers may hold references to these
            // wrappers obtained through the getters, and this object's own state does not reach
            // them.
            this.surfacesAutomation.IsValid = false;
            this.surfacePropertiesAutomation.IsValid = false;
            this.startParameterAutomation.IsValid = false;
            this.trafficObjectAutomation.IsValid = false;
            this.laneSectionsAutomation.IsValid = false;
            this.segmentsAutomation.IsValid = false;
            this.sceneriesAutomation.IsValid = false;
            this.heightProfileAutomation.IsValid = false;
            this.lateralSlopeAutomation.IsValid = false;
            this.positionMarkers.IsValid = false;
            this.shapes.IsValid = false;
            this.connectionPoints.IsValid = false;
            // After this point, internal getters that read EncapsulatedObject, such as Length,
            // RoadIsClosed or the lane counts, throw NullReferenceException. The IMA members check
            // IsValid before forwarding.
            this.EncapsulatedObject = null;
            // Base cleanup runs last, after this class has released its own handler and
            // references.
            base.DisableElement();
        }

        /// <summary>
        /// Only a LineInterpretation change is forwarded; every other property change of the road
        /// is ignored. The sender is not used, and the new value is read back from
        /// EncapsulatedObject.
        /// </summary>
        private void Road_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Matched by the literal property name, so the comparison must stay in step with the
            // name the road raises in its PropertyChanged event.
            if (e.PropertyName == "LineInterpretation")
            {
                // Overwrites the value the lane sections wrapper was given in the constructor.
                this.laneSectionsAutomation.LineInterpretation = this.EncapsulatedObject.LineInterpretation;
            }
        }

        #endregion internal members

        #region IRoadInternal Members

        /// <summary>
        /// Returns false without touching the road when it has fewer than two segments or is
        /// already closed; otherwise it returns the road's own CloseRoad result. For example, a
        /// road with one segment gives false, and an open road with three segments delegates to the
        /// road.
        /// </summary>
        public bool CloseRoad()
        {
            // Both conditions are checked here, so the road's CloseRoad is only reached with at
            // least two segments on a road not yet closed.
            if (this.EncapsulatedObject.Segments.Count < 2 || this.EncapsulatedObject.RoadClosed)
            {
                return false;
            }

            return this.EncapsulatedObject.CloseRoad();
        }

        public ILaneSectionsInternal LaneSections
        {
            get { return this.laneSectionsAutomation; }
        }

        public double Length
        {
            // Read straight from the road on every call; nothing is cached in this wrapper.
            get { return this.EncapsulatedObject.Length; }
        }

        public IRoadEnvironmentObjectsInternal Objects
        {
            get { return this.trafficObjectAutomation; }
        }

        public bool RoadIsClosed
        {
            // Reads the same RoadClosed flag that CloseRoad checks before delegating.
            get { return this.EncapsulatedObject.RoadClosed; }
        }

        public ISurfacePropertiesInternal RoadSurface
        {
            get { return this.surfacePropertiesAutomation; }
        }

        public IStartParameterInternal StartParameter
        {
            get { return this.startParameterAutomation; }
        }

        public IHeightProfileInternal HeightProfile
        {
            get { return this.heightProfileAutomation; }
        }

        public ILateralSlopeProfileInternal LateralSlopeProfile
        {
            get { return this.lateralSlopeAutomation; }
        }

        public ISegmentsInternal Segments
        {
            get { return this.segmentsAutomation; }
        }

        public ISceneriesInternal Sceneries
        {
            get { return this.sceneriesAutomation; }
        }

        [DataPropertyName("DirectLanes")]
        public int NumberOfDirectLanes
        {
            get
            {
                // Read straight from the road; the setter below may leave a different value than
                // the one requested.
                return this.EncapsulatedObject.DirectLanes;
            }
            set
            {
                // The value is written first and then read back. If the road stores something
                // else, for example keeps 2 when 7 was requested, the setter throws
                // ArgumentOutOfRangeException. The road is not reset, so it keeps whatever it
                // stored.
                this.EncapsulatedObject.DirectLanes = value;

                if (this.EncapsulatedObject.DirectLanes != value)
                {
                    throw new System.ArgumentOutOfRangeException("direct lanes");
                }
            }
        }

        [DataPropertyName("OncomingLanes")]
        public int NumberOfOncomingLanes
        {
            get
            {
                return this.EncapsulatedObject.OncomingLanes;
            }
            set
            {
                // Same write-then-verify rule as NumberOfDirectLanes: a value the road does not
                // store as given ends in ArgumentOutOfRangeException, and the road keeps the value
                // it stored.
                this.EncapsulatedObject.OncomingLanes = value;

                if (this.EncapsulatedObject.OncomingLanes != value)
                {
                    throw new System.ArgumentOutOfRangeException("oncoming lanes");
                }
            }
        }

        public IPositionMarkersInternal PositionMarker
        {
            get { return this.positionMarkers; }
        }

        public IShapesInternal Shapes
        {
            get { return this.shapes; }
        }

        #endregion IRoadInternal Members

        #region IRoad Members

        /// <summary>
        /// The COM-facing members from here on are explicit IMARoad implementations. Each repeats
        /// the same dispatch, flag, validity check and forward, so a change to that pattern has to
        /// be made in every member.
        /// </summary>
        string IMARoad.Author
        {
            get
            {
                // When InvokeRequired is true, the lambda calls this same explicit getter again
                // and m_STAInvoker.Call returns its result. The work in the else branch is reached
                // only on an entry where InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> dlg = () => ((IMARoad)this).Author;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    // AutomationFlag is disposed when the using block ends, including when
                    // COMException is thrown inside it. The flag therefore spans exactly the
                    // validity check and the forwarded call.
                    using (new AutomationFlag(true))
                    {
                        // An invalid wrapper answers with COMException instead of forwarding, so
                        // COM callers see an automation error rather than a NullReferenceException
                        // from a dropped road.
                        if (this.IsValid)
                        {
                            // The cast selects the IRoadNetworkElementInternal member, which is
                            // how an explicit IMARoad member reaches the internal implementation
                            // of the same name without calling itself.
                            return ((IRoadNetworkElementInternal)this).Author;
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
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters hand the new value to Call as the delegate's argument rather than
                    // capturing it in the lambda.
                    STAInvoker.STACallWrapperVoid<string> dlg = v => ((IMARoad)this).Author = v;
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The assignment only runs while the wrapper is valid; otherwise the value
                        // is discarded and COMException is thrown.
                        if (this.IsValid)
                        {
                            ((IRoadNetworkElementInternal)this).Author = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMAConnectionPoints IMARoad.ConnectionPoints
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Returns the connection points through the same dispatch, so the result is
                    // the instance created in the constructor.
                    STAInvoker.STACallWrapper<IMAConnectionPoints> dlg = () => ((IMARoad)this).ConnectionPoints;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Explicit cast of the internal wrapper to its COM interface. It
                            // throws InvalidCastException if that object does not implement
                            // IMAConnectionPoints.
                            return (IMAConnectionPoints)((IRoadNetworkElementInternal)this).ConnectionPoints;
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
        /// Read-only through COM; IMARoad declares no setter for the creation date here.
        /// </summary>
        string IMARoad.CreationDate
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> dlg = () => ((IMARoad)this).CreationDate;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The value comes from IRoadNetworkElementInternal as a string, returned
                        // unchanged.
                        if (this.IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).CreationDate;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        string IMARoad.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> dlg = () => ((IMARoad)this).Description;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IRoadNetworkElementInternal)this).Description;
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
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> dlg = v => ((IMARoad)this).Description = v;
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Description is written through IRoadNetworkElementInternal, like Author
                        // and Name.
                        if (this.IsValid)
                        {
                            ((IRoadNetworkElementInternal)this).Description = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMAHeightProfile IMARoad.HeightProfile
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAHeightProfile> dlg = () => ((IMARoad)this).HeightProfile;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the HeightProfileAutomation created in the constructor from
                            // road.Heights, the same instance on every call, cast to its COM
                            // interface.
                            return (IMAHeightProfile)((IRoadInternal)this).HeightProfile;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMALaneSections IMARoad.LaneSections
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMALaneSections> dlg = () => ((IMARoad)this).LaneSections;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Reaches the lane sections wrapper whose LineInterpretation
                            // Road_PropertyChanged keeps current.
                            return (IMALaneSections)((IRoadInternal)this).LaneSections;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMALateralSlopeProfile IMARoad.LateralSlopeProfile
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMALateralSlopeProfile> dlg = () => ((IMARoad)this).LateralSlopeProfile;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the wrapper built from road.LateralSlopes, cast to
                            // IMALateralSlopeProfile.
                            return (IMALateralSlopeProfile)((IRoadInternal)this).LateralSlopeProfile;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        double IMARoad.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> dlg = () => ((IMARoad)this).Length;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Forwarded through IRoadInternal to the road's Length, with no
                            // conversion or rounding in this class.
                            return ((IRoadInternal)this).Length;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        string IMARoad.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> dlg = () => ((IMARoad)this).Name;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Name is read and written through IRoadNetworkElementInternal, not
                            // through the road directly.
                            return ((IRoadNetworkElementInternal)this).Name;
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
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> dlg = v => ((IMARoad)this).Name = v;
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IRoadNetworkElementInternal)this).Name = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        int IMARoad.NumberOfDirectLanes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> dlg = () => ((IMARoad)this).NumberOfDirectLanes;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Reads through NumberOfDirectLanes on this class, which reads
                            // DirectLanes from the road.
                            return ((IRoadInternal)this).NumberOfDirectLanes;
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
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> dlg = v => ((IMARoad)this).NumberOfDirectLanes = v;
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    // Goes through the write-then-verify setter, so a lane count the road does not
                    // keep reaches the COM caller as ArgumentOutOfRangeException.
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IRoadInternal)this).NumberOfDirectLanes = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        int IMARoad.NumberOfOncomingLanes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> dlg = () => ((IMARoad)this).NumberOfOncomingLanes;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IRoadInternal)this).NumberOfOncomingLanes;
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
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> dlg = v => ((IMARoad)this).NumberOfOncomingLanes = v;
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    // Same as the direct-lane setter: a rejected count raises
                    // ArgumentOutOfRangeException, and the road holds whatever value it stored.
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IRoadInternal)this).NumberOfOncomingLanes = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMARoadEnvironmentObjects IMARoad.Objects
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMARoadEnvironmentObjects> dlg = () => ((IMARoad)this).Objects;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the traffic objects wrapper built from the whole road, cast
                            // to IMARoadEnvironmentObjects.
                            return (IMARoadEnvironmentObjects)((IRoadInternal)this).Objects;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMAPositionMarkers IMARoad.PositionMarker
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAPositionMarkers> dlg = () => ((IMARoad)this).PositionMarker;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the position markers wrapper built from EncapsulatedObject,
                            // cast to its COM interface.
                            return (IMAPositionMarkers)((IRoadInternal)this).PositionMarker;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        bool IMARoad.RoadIsClosed
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> dlg = () => ((IMARoad)this).RoadIsClosed;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Forwards to RoadIsClosed, which reads RoadClosed directly from the
                            // road.
                            return ((IRoadInternal)this).RoadIsClosed;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMASurfaceProperties IMARoad.RoadSurface
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASurfaceProperties> dlg = () => ((IMARoad)this).RoadSurface;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the wrapper for the road's SurfaceCondition. This is
                            // distinct from Surface below, which wraps road.Maps.
                            return (IMASurfaceProperties)((IRoadInternal)this).RoadSurface;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMASceneries IMARoad.Sceneries
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASceneries> dlg = () => ((IMARoad)this).Sceneries;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the wrapper built from road.EnvironmentSections, cast to
                            // IMASceneries.
                            return (IMASceneries)((IRoadInternal)this).Sceneries;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMASegments IMARoad.Segments
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASegments> dlg = () => ((IMARoad)this).Segments;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the wrapper built from road.Segments. Its count decides
                            // whether CloseRoad can delegate to the road.
                            return (IMASegments)((IRoadInternal)this).Segments;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMAShapes IMARoad.Shapes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAShapes> dlg = () => ((IMARoad)this).Shapes;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the shapes wrapper built from the whole road, cast to
                            // IMAShapes.
                            return (IMAShapes)((IRoadInternal)this).Shapes;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMAStartParameter IMARoad.StartParameter
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAStartParameter> dlg = () => ((IMARoad)this).StartParameter;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Returns the wrapper built from the two as-cast start parameters in
                            // the constructor.
                            return (IMAStartParameter)((IRoadInternal)this).StartParameter;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        IMASurfaces IMARoad.Surface
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMASurfaces> dlg = () => ((IMARoad)this).Surface;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Reaches surfacesAutomation through the overridden Surface property,
                            // so COM and internal callers share one instance.
                            return (IMASurfaces)((IRoadNetworkElementInternal)this).Surface;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        RoadNetworkElementTypesInternal IMARoad.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<RoadNetworkElementTypesInternal> dlg = () => ((IMARoad)this).Type;
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // The element type comes from IRoadNetworkElementInternal; this class
                            // does not set or store it.
                            return ((IRoadNetworkElementInternal)this).Type;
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
        /// The delegate is a method group bound to this explicit member, and the property name
        /// travels as the argument of Call.
        /// </summary>
        bool IMARoad.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> dlg = ((IMARoad)this).AddAlias;
                return m_STAInvoker.Call(dlg, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Alias handling is done by the IBaseAliasElementInternal member, which
                        // returns its result unchanged to the COM caller.
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// COM entry to the guarded CloseRoad above. COM callers get false for a road with fewer
        /// than two segments or one that is already closed, and the road's own result otherwise.
        /// </summary>
        bool IMARoad.CloseRoad()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> dlg = ((IMARoad)this).CloseRoad;
                return m_STAInvoker.Call(dlg);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Forwards through IRoadInternal so the segment-count and closed checks
                        // run before the road is asked to close.
                        return ((IRoadInternal)this).CloseRoad();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        void IMARoad.ResetLaneLinksToDefault()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The parameterless STACallWrapperVoid is used because this method takes no
                // arguments and returns nothing.
                STAInvoker.STACallWrapperVoid dlg = ((IMARoad)this).ResetLaneLinksToDefault;
                m_STAInvoker.Call(dlg);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // The reset itself is performed by the IRoadNetworkElementInternal member;
                    // this wrapper only dispatches it, sets the flag and checks validity.
                    if (this.IsValid)
                    {
                        ((IRoadNetworkElementInternal)this).ResetLaneLinksToDefault();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion IRoad Members
    }
}
