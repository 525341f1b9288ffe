/*
 * Wraps a road-network shape whose object is a trajectory object and exposes it to COM automation.
 * The connect methods move the first or last node of the shape onto another trajectory's end node,
 * onto a lane centre at a road's begin or end, or onto a connection point shifted sideways by an
 * offset. ConnectToRoadLane works out the lateral lane offset and hands the final placement to
 * ConnectToConnectionPoint. Each explicit IMAShapeTrajectoryObject member first reroutes the call
 * through the shared STAInvoker when InvokeRequired is set. It then checks IsValid inside an
 * AutomationFlag scope and forwards to the internal members or to ShapeBase, throwing a
 * COMException when the wrapper is invalid.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using System.ComponentModel;
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
    using torneTec.ModelDesk.Shared.Automation.Internal;

    /// <summary>
    /// Represents a Shape which has the form of a Trajectory Object.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAShapeTrajectoryObject))]
    public class ShapeTrajectoryObjectAutomation : ShapeBase, IMAShapeTrajectoryObject, IShapeTrajectoryObjectInternal
    {
        #region members
        /// <summary>
        /// Invoker to calls in multiple STA threads.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion // members

        #region constructors
        /// <summary>
        /// Creates a new instance of the <see cref="ShapeTrajectoryObjectAutomation"/> class.
        /// </summary>
        /// <param name="shape">Encapsulated <see cref="Shape"/> object.</param>
        public ShapeTrajectoryObjectAutomation(Shape shape)
            : base(shape)
        {
            // Only trajectory objects are accepted, and the private ShapeObject property depends
            // on this when it casts EncapsulatedObject.ShapeObject to TrajectoryObject. Any other
            // shape object type makes construction fail with an ArgumentException.
            if (shape.ShapeObject.Type != ShapeObjectTypes.TrajectoryObject)
            {
                throw new ArgumentException("Shapeobject is not of type trajectory object.");
            }
        }
        #endregion // constructors

        #region properties
        /// <summary>
        /// Gets the object specific properties of the shape.
        /// </summary>
        private TrajectoryObject ShapeObject
        {
            get
            {
                // The cast holds as long as the shape object is still the trajectory object
                // checked in the constructor. IsConsistent and Violation both read the trajectory
                // object through this property.
                return (TrajectoryObject)EncapsulatedObject.ShapeObject;
            }
        }
        #endregion // properties

        #region operations
        /// <summary>
        /// Connects a start or end node of the shape via the specified connection point to a start or end node of another shape. 
        /// </summary>
        /// <param name="SourceReference">Specifies the reference part of this shape which is connected to the target.</param>
        /// <param name="Trajectory">Shape which has the form of a trajectory object.</param>
        /// <param name="TargetReference">Specifies the part of the second shape which is the target of the connection.</param>
        /// <remarks>
        /// <paramref name="SourceReference"/> must be either <see cref="ShapeReferenceTypeInternal.Start"/> or <see cref="ShapeReferenceTypeInternal.End"/>.
        /// <paramref name="TargetReference"/> must be either <see cref="ShapeReferenceTypeInternal.Start"/> or <see cref="ShapeReferenceTypeInternal.End"/>.</remarks>
        public bool ConnectToTrajectory(ShapeReferenceTypeInternal SourceReference, IShapeTrajectoryObjectInternal Trajectory, ShapeReferenceTypeInternal TargetReference)
        {
            // The other shape is unwrapped to its encapsulated Shape by casting to this class, so
            // Trajectory must be a ShapeTrajectoryObjectAutomation. Only its nodes and its owner
            // are used below.
            Shape targetShape = ((ShapeTrajectoryObjectAutomation)Trajectory).EncapsulatedObject;
            // Walks the connection points of the road or junction that owns this shape. It stops
            // at the first one that leads to the other shape's owner and lies under the chosen
            // target node. If none qualifies, the method returns false and no node is changed.
            foreach (IConnectionPoint connectionPoint in EncapsulatedObject.Owner.ConnectionPointsExtended)
            {
                // A connection point qualifies only if it is linked (CounterPart not null) and its
                // counterpart belongs to the same road network element that owns the target shape.
                if (connectionPoint.CounterPart != null && connectionPoint.CounterPart.Owner.Equals(targetShape.Owner))
                {
                    IPositionExtended targetNodePosition = null;
                    // Picks the absolute position of the target's first node for Start or its last
                    // node for End. Any other TargetReference leaves the position null, so this
                    // connection point is skipped.
                    switch (TargetReference)
                    {
                        case ShapeReferenceTypeInternal.Start:
                            targetNodePosition = targetShape.ReadOnlyNodes[0].AbsolutePosition;                            
                            break;
                        case ShapeReferenceTypeInternal.End:
                            int index = targetShape.ReadOnlyNodes.Count - 1;
                            targetNodePosition = targetShape.ReadOnlyNodes[index].AbsolutePosition;
                            break;
                    }

                    // The target node must lie along the line of this connection point. This ties
                    // the connection to the particular begin, end or junction slot where the two
                    // owners meet, not just to any link between them.
                    if (targetNodePosition != null && connectionPoint.IsPositionAlongConnectionPointLine(targetNodePosition))
                    {
                        IPositionExtended nodePosition = null;
                        // The absolute target position is turned into this shape's own frame:
                        // relative to the junction reference point when the owner is a junction,
                        // or into road coordinates when it is a road. For any other owner,
                        // nodePosition stays null and the loop moves on.
                        if (EncapsulatedObject.Owner is Junction)
                        {
                            // CalculateRelativePosition expresses the target node's absolute
                            // position relative to the junction's ReferencePoint. That is the
                            // frame the code below writes into the node's RelativePosition.
                            nodePosition = global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Position.CalculateRelativePosition(((Junction)EncapsulatedObject.Owner).ReferencePoint, targetNodePosition);
                        }

                        if (EncapsulatedObject.Owner is global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road)
                        {
                            double X = 0;
                            // The longitudinal coordinate is 0 at the road's begin point and the
                            // road Length at its end point. For example, on a road of Length 120
                            // that meets the target at its end, X is 120. Y is then whatever
                            // CalculateRelativeCoordinate returns for the target node's x and y at
                            // 120.
                            if (connectionPoint is RoadConnectionEndPoint)
                            {
                                X = ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road)(EncapsulatedObject.Owner)).Length;
                            }
                            double Y = ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road)(EncapsulatedObject.Owner)).CalculateRelativeCoordinate(new Point(targetNodePosition.ReadOnlyX, targetNodePosition.ReadOnlyY), X);
                            nodePosition = new RoadPosition(new Point(X, Y));
                        }

                        if (nodePosition != null)
                        {
                            // Only the chosen node's relative X and Y, plus one angle on a
                            // junction spline, are written; the node count of this shape stays
                            // unchanged.
                            switch (SourceReference)
                            {
                                case ShapeReferenceTypeInternal.Start:
                                    INode startNode = EncapsulatedObject.ReadOnlyNodes[0];
                                    startNode.RelativePosition.X = nodePosition.ReadOnlyX;
                                    startNode.RelativePosition.Y = nodePosition.ReadOnlyY;
                                    // Only junction spline start nodes receive the angle; other
                                    // node types get their position moved and keep their heading.
                                    if (startNode is global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)
                                    {
                                        ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)startNode).StartAngle = nodePosition.AngleZ;
                                    }
                                    break;
                                case ShapeReferenceTypeInternal.End:
                                    // The end case also reads the node before the last one, so
                                    // this shape needs at least two nodes for End.
                                    int index = EncapsulatedObject.ReadOnlyNodes.Count - 1;
                                    INode endNode = EncapsulatedObject.ReadOnlyNodes[index];
                                    endNode.RelativePosition.X = nodePosition.ReadOnlyX;
                                    endNode.RelativePosition.Y = nodePosition.ReadOnlyY;
                                    INode prevNode = EncapsulatedObject.ReadOnlyNodes[index - 1];
                                    // The heading is stored as a Tangent on the second-to-last
                                    // node and turned by 180 degrees from AngleZ, whereas the
                                    // start case copies AngleZ unchanged. For example, an AngleZ
                                    // of 30 gives a Tangent of -150.
                                    if (prevNode is global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)
                                    {
                                        ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)prevNode).Tangent = nodePosition.AngleZ - 180;
                                    }
                                    break;
                            }

                            // Returns after the first matching connection point, so one call moves
                            // at most one node.
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Connects a start or end node of the shape to a road lane.
        /// </summary>
        /// <param name="Reference">Specifies the reference part of this shape which is connected to the lane.</param>
        /// <param name="RoadConnectionPoint">Specifies the part of the road where to connect.</param>
        /// <param name="Direction">Specifies the direction of the road which is considered for the connection.</param>
        /// <remarks>
        /// <paramref name="Reference"/> must be either <see cref="ShapeReferenceTypeInternal.Start"/> or <see cref="ShapeReferenceTypeInternal.End"/>.
        /// <paramref name="RoadConnectionPoint"/> must be either <see cref="RoadConnectionPointTypeInternal.Begin"/> or <see cref="RoadConnectionPointTypeInternal.End"/>.
        /// <paramref name="Direction"/> must be <see cref="RouteDirectionTypeInternal.Direct"/>, <see cref="RouteDirectionTypeInternal.Oncoming"/> or <see cref="RouteDirectionTypeInternal.Center"/>.
        ///<para>The first direction of the lane (<see cref="RouteDirectionTypeInternal.Direct"/>) is set to the positive mathematical orientation.</para> 
        ///<para>The second direction of the lane (<see cref="RouteDirectionTypeInternal.Oncoming"/>) is set to the negative mathematical orientation.</para> 
        ///<para>The direction <see cref="RouteDirectionTypeInternal.Center"/> indicates the center lane of the road.</para>
        ///</remarks>
        public bool ConnectToRoadLane(ShapeReferenceTypeInternal Reference, IRoadConnectionPointInternal RoadConnectionPoint, RouteDirectionTypeInternal Direction)
        {
            // The interface argument is cast to the concrete RoadConnectionPointAutomation to
            // reach its Owner, Type and CounterPart.
            RoadConnectionPointAutomation endPoint = (RoadConnectionPointAutomation)RoadConnectionPoint;
            // A null connection point is rejected with an ArgumentException.
            if (RoadConnectionPoint == null)
            {
                throw new ArgumentException("The connection point is not a road connection point.");
            }

            // Searches this shape owner's connection points for one whose counterpart is a road. A
            // candidate that yields no lane offset, or whose final connection fails, does not end
            // the search; the next connection point is tried.
            foreach (IConnectionPoint connectionPoint in EncapsulatedObject.Owner.ConnectionPointsExtended)
            {
                if (connectionPoint.CounterPart?.Owner is global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road)
                {
                    // The road is taken from the automation owner of the given connection point
                    // and compared with the counterpart's owner. Only connection points facing
                    // that road are used.
                    global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road road = ((RoadAutomation)endPoint.Owner).EncapsulatedObject;
                    if (connectionPoint.CounterPart.Owner.Equals(road))
                    {
                        int laneSectionIndex = 0;
                        // The lane layout is read from the first lane section when connecting at
                        // the road's begin and from the last section when connecting at its end.
                        if (endPoint.Type == RoadConnectionPointTypeInternal.End)
                        {
                            laneSectionIndex = road.LaneSections.Count - 1;
                        }

                        LaneSection section = road.LaneSections[laneSectionIndex];
                        ICenterLane center = section.CenterLane;
                        // Two running offsets start at the outer edges of the center lane, shifted
                        // by the section's reference line offset. offsetPositive grows across
                        // lanes with a positive LaneIndex, and offsetNegative falls across the
                        // others. For example, a center width of 0.5 with OffsetReferenceLine 0
                        // starts them at 0.25 and -0.25.
                        double offsetPositive = center.Width / 2;
                        double offsetNegative = offsetPositive * (-1);
                        double? laneOffset = null;

                        offsetPositive += section.OffsetReferenceLine;
                        offsetNegative += section.OffsetReferenceLine;

                        // laneOffset stays null unless a lane is found for the direction; it then
                        // holds the lateral offset of that lane's center line.
                        switch (Direction)
                        {
                            case RouteDirectionTypeInternal.Direct:
                                // When the center lane itself is preferred for this direction, its
                                // offset is the reference line offset. Otherwise each side's lanes
                                // are summed, so the result is a lane center only if section.Lanes
                                // lists each side from the center outwards.
                                if (!center.IsPreferredDirect)
                                {
                                    foreach (Lane lane in section.Lanes)
                                    {
                                        // Each lane advances its side's running offset. A
                                        // preferred lane adds half its width and that value is
                                        // recorded as its center; any other lane adds its full
                                        // width. Continuing the example, a non-preferred lane with
                                        // index 1 and width 3.5 moves offsetPositive to 3.75, and
                                        // a preferred index-2 lane of width 3.0 then gives 5.25.
                                        // If several lanes are preferred, the last one visited
                                        // sets laneOffset.
                                        if (lane.LaneIndex > 0)
                                        {
                                            if (lane.IsPreferredDirect)
                                            {
                                                offsetPositive += (lane.Width / 2);
                                                laneOffset = offsetPositive;
                                            }
                                            else
                                            {
                                                offsetPositive += lane.Width;
                                            }
                                        }
                                        else
                                        {
                                            if (lane.IsPreferredDirect)
                                            {
                                                offsetNegative -= (lane.Width / 2);
                                                laneOffset = offsetNegative;
                                            }
                                            else
                                            {
                                                offsetNegative -= lane.Width;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    laneOffset = section.OffsetReferenceLine;
                                }

                                break;
                            case RouteDirectionTypeInternal.Oncoming:
                                // Mirrors the Direct case, using the IsPreferredOncoming flags of
                                // the center lane and of each lane instead of IsPreferredDirect.
                                if (!center.IsPreferredOncoming)
                                {
                                    foreach (Lane lane in section.Lanes)
                                    {
                                        if (lane.LaneIndex > 0)
                                        {
                                            if (lane.IsPreferredOncoming)
                                            {
                                                offsetPositive += (lane.Width / 2);
                                                laneOffset = offsetPositive;
                                            }
                                            else
                                            {
                                                offsetPositive += lane.Width;
                                            }
                                        }
                                        else
                                        {
                                            if (lane.IsPreferredOncoming)
                                            {
                                                offsetNegative -= (lane.Width / 2);
                                                laneOffset = offsetNegative;
                                            }
                                            else
                                            {
                                                offsetNegative -= lane.Width;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    laneOffset = section.OffsetReferenceLine;
                                }

                                break;
                            case RouteDirectionTypeInternal.Center:
                                // Center uses offset 0 directly, without walking the lanes or
                                // reading their preference flags.
                                laneOffset = 0;
                                break;
                        }

                        // If no lane was preferred for the direction, nothing is connected through
                        // this connection point and the loop continues.
                        if (laneOffset.HasValue)
                        {
                            // The offset is multiplied by the counterpart's Orientation and
                            // negated before it is passed on. With Orientation 1, the 5.25 of the
                            // example becomes -5.25.
                            laneOffset = laneOffset * connectionPoint.CounterPart.Orientation * (-1);
                            // Node placement is delegated to ConnectToConnectionPoint with the
                            // counterpart of the given road connection point. That method only
                            // succeeds when this counterpart belongs to the road or junction that
                            // owns this shape.
                            if (this.ConnectToConnectionPoint(Reference, ((RoadConnectionPointAutomation)RoadConnectionPoint).CounterPart, (double)laneOffset))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Connects a start or end node of the shape via the specified connection point.
        /// </summary>
        /// <param name="Reference">Specifies the reference part of this shape which is connected to the target.></param>
        /// <param name="ConnectionPoint">The target <see cref="RoadConnectionPointAutomation"/> or <see cref="JunctionConnectionPointAutomation"/> of the connection.</param>
        /// <param name="Offset">The offset from the target to which the node should be connected.</param>
        /// <remarks><paramref name="Reference"/> must be either <see cref="ShapeReferenceTypeInternal.Start"/> or <see cref="ShapeReferenceTypeInternal.End"/>.</remarks>
        public bool ConnectToConnectionPoint(ShapeReferenceTypeInternal Reference, object ConnectionPoint, double Offset)
        {
            // connectPoint receives the target position in this owner's frame. owner is the
            // automation collection of connection points of the target's owner, and targetOwner is
            // its encapsulated Road or Junction.
            IPositionExtended connectPoint = null;
            RoadNetworkElement targetOwner = null;
            IConnectionPointsInternal owner = null;
            IConnectionPointInternal cPoint = null;

            // Only road and junction connection point automation objects are accepted. Any other
            // object leaves cPoint null, and the method returns false.
            if (ConnectionPoint is RoadConnectionPointAutomation)
            {
                cPoint = (RoadConnectionPointAutomation)ConnectionPoint;
                owner = ((RoadConnectionPointAutomation)ConnectionPoint).Owner.ConnectionPoints;
                targetOwner = ((RoadAutomation)cPoint.Owner).EncapsulatedObject;
            }
            else if (ConnectionPoint is JunctionConnectionPointAutomation)
            {
                cPoint = (JunctionConnectionPointAutomation)ConnectionPoint;
                owner = ((JunctionConnectionPointAutomation)ConnectionPoint).Owner.ConnectionPoints;
                targetOwner = ((JunctionAutomation)cPoint.Owner).EncapsulatedObject;
            }

            // The connection point must belong to the same road or junction that owns this shape,
            // because the resulting coordinates are written as relative node positions in that
            // owner's frame.
            if (cPoint != null && targetOwner.Equals(this.EncapsulatedObject.Owner))
            {
                ReadOnlyObservableCollection<IConnectionPoint> pointsExtended = this.EncapsulatedObject.Owner.ConnectionPointsExtended;
                // The data-level connection points and the automation collection are paired by
                // index, so this only proceeds when both have the same count.
                if (pointsExtended.Count.Equals(owner.Count))
                {
                    for (int index = 0; index < pointsExtended.Count; index++)
                    {
                        IConnectionPoint currPoint = EncapsulatedObject.Owner.ConnectionPointsExtended[index];
                        // The automation point at the same index as currPoint is compared by
                        // Position with the requested point. This decides which data-level point,
                        // and so which end or slot, the request refers to.
                        object targetCPoint = owner.Item(index);
                        if (cPoint is RoadConnectionPointAutomation)
                        {
                            if (((RoadConnectionPointAutomation)targetCPoint).Position.Equals(((RoadConnectionPointAutomation)cPoint).Position))
                            {
                                // On a road, the node goes to X 0 at the begin point or X equal to
                                // the road Length at the end point, and Y is simply Offset. For
                                // example, Offset -5.25 at the end of a road of Length 120 gives
                                // the road position (120, -5.25).
                                double X = 0;
                                if (currPoint is RoadConnectionEndPoint)
                                {
                                    X = ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road)(EncapsulatedObject.Owner)).Length;
                                }
                                double Y = 0;
                                Y = Y + Offset;
                                connectPoint = new RoadPosition(new Point(X, Y));
                            }
                        }
                        else
                        {
                            if (((JunctionConnectionPointAutomation)targetCPoint).Position.Equals(((JunctionConnectionPointAutomation)cPoint).Position))
                            {
                                // On a junction, the result of cloning the connection point's
                                // absolute position is moved by Offset, with the angle -90 passed
                                // to MoveOnXYPlane, and then expressed relative to the junction's
                                // reference point. A result that is not a JunctionPosition leaves
                                // connectPoint null for this index.
                                Position slot = currPoint.AbsolutePositionExtended.Clone() as JunctionPosition;
                                if (slot != null)
                                {
                                    ((JunctionPosition)slot).MoveOnXYPlane(-90, Offset);
                                    IJunctionPosition junctionPoint = ((Junction)EncapsulatedObject.Owner).ReferencePoint;
                                    connectPoint = global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Position.CalculateRelativePosition(junctionPoint, slot);
                                }
                            }
                        }

                        // Once a position is found, the start or end node is moved onto it and the
                        // method returns, so later indices are never examined.
                        if (connectPoint != null)
                        {
                            switch (Reference)
                            {
                                case ShapeReferenceTypeInternal.Start:
                                    INode startNode = EncapsulatedObject.ReadOnlyNodes[0];
                                    startNode.RelativePosition.X = connectPoint.ReadOnlyX;
                                    startNode.RelativePosition.Y = connectPoint.ReadOnlyY;
                                    // Unlike ConnectToTrajectory, a junction spline start node
                                    // here gets StartAngle 180 plus AngleZ, for example 210 for an
                                    // AngleZ of 30. The end case below sets the previous node's
                                    // Tangent to AngleZ unchanged.
                                    if (startNode is global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)
                                    {
                                        ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)startNode).StartAngle = 180 + connectPoint.AngleZ;
                                    }
                                    break;
                                case ShapeReferenceTypeInternal.End:
                                    int lastIndex = EncapsulatedObject.ReadOnlyNodes.Count - 1;
                                    INode endNode = EncapsulatedObject.ReadOnlyNodes[lastIndex];
                                    endNode.RelativePosition.X = connectPoint.ReadOnlyX;
                                    endNode.RelativePosition.Y = connectPoint.ReadOnlyY;
                                    // Reading lastIndex - 1 requires the shape to have at least two
                                    // nodes.
                                    INode prevNode = EncapsulatedObject.ReadOnlyNodes[lastIndex - 1];
                                    if (prevNode is global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)
                                    {
                                        ((global::torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)prevNode).Tangent = connectPoint.AngleZ;
                                    }
                                    break;
                            }

                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion // operations

        #region IShapeTrajectoryObjectInternal members

        /// <summary>
        /// States whether the shape is consistent or not.
        /// </summary>
        /// <remarks>
        /// This value states whether the shape is consistent or not. 
        /// Every change in the ModelDesk™ user interface or by automation re-evaluates the read-only property <see cref="IMAShapeTrajectoryObject.IsConsistent"/>. 
        /// A forced evaluation of the read-only property <see cref="IMAShapeTrajectoryObject.IsConsistent"/> is only necessary in case of chained automation commands.
        /// </remarks>
        public bool IsConsistent
        {
            get
            {
                // Consistency comes from the trajectory object's own IsValid flag. This wrapper's
                // IsValid is separate and only guards the COM members below.
                return this.ShapeObject.IsValid; 
            }
        }

        /// <summary>
        /// Gets the type of the violation of the consistency of the shape object.
        /// </summary>
        public TrajectoryViolationTypesInternal Violation
        {
            get
            {
                // Returns the violation kind reported by the trajectory object, read through the
                // same cast as IsConsistent.
                return this.ShapeObject.Violation;
            }
        }
        #endregion

        #region IMAShapeTrajectoryObject members
        /// <summary>
        /// Gets or sets the description of the shape.
        /// </summary>
        string IMAShapeTrajectoryObject.Description
        {
            get
            {
                // Off the expected thread, the getter is re-invoked through the STAInvoker. The
                // delegate is bound by name to this explicit interface accessor, so the string
                // must match the member's full runtime name and must change if the interface or
                // its namespace is renamed.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_Description");
                    return m_STAInvoker.Call<string>(callWrapper);
                }

                // The AutomationFlag is created for the duration of the access and disposed at the
                // end of the using block, also when the COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    // IsValid comes from ShapeBase. An invalid wrapper turns each COM member of
                    // this class into a COMException instead of touching the encapsulated shape.
                    if (IsValid)
                    {
                        return ((IBaseShapeInternal)this).Description;
                    }

                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                // The setter follows the same pattern with a void wrapper that receives the value.
                // The early return prevents the assignment from running a second time on the
                // calling thread after the marshalled call.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> callWrapper = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.set_Description");
                    m_STAInvoker.Call<string>(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseShapeInternal)this).Description = value;
                        return;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the ID of the shape.
        /// </summary>
        int IMAShapeTrajectoryObject.ID
        {
            get
            {
                // Same thread routing and validity check as Description, with the delegate typed
                // for an int result.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> callWrapper = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_ID");
                    return m_STAInvoker.Call<int>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseShapeInternal)this).ID;
                    }

                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                // The marshalled setter passes the new ID to the STA call, which then performs the
                // assignment below.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> callWrapper = (STAInvoker.STACallWrapperVoid<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<int>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.set_ID");
                    m_STAInvoker.Call<int>(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseShapeInternal)this).ID = value;
                        return;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// States whether the shape is consistent or not.
        /// </summary>
        bool IMAShapeTrajectoryObject.IsConsistent
        {
            get
            {
                // Forwards to the internal IsConsistent above, adding the thread routing and the
                // wrapper validity check.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> callWrapper = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_IsConsistent");
                    return m_STAInvoker.Call<bool>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IShapeTrajectoryObjectInternal)this).IsConsistent;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the shape.
        /// </summary>
        string IMAShapeTrajectoryObject.Name
        {
            get
            {
                // Same pattern as Description, bound to the Name accessor by its full interface
                // name.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_Name");
                    return m_STAInvoker.Call<string>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseShapeInternal)this).Name;
                    }

                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> callWrapper = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.set_Name");
                    m_STAInvoker.Call<string>(callWrapper, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseShapeInternal)this).Name = value;
                        return;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the nodes of the shape.
        /// </summary>
        IMANodes IMAShapeTrajectoryObject.Nodes
        {
            get
            {
                // The node collection from ShapeBase is cast to IMANodes, so it must implement
                // that COM interface for this getter to succeed.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMANodes> callWrapper = (STAInvoker.STACallWrapper<IMANodes>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMANodes>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_Nodes");
                    return m_STAInvoker.Call<IMANodes>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMANodes)((IBaseShapeInternal)this).Nodes;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the position of the shape.
        /// </summary>
        object IMAShapeTrajectoryObject.Position
        {
            get
            {
                // The position is handed out typed as object, exactly as the ShapeBase member
                // returns it.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> callWrapper = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_Position");
                    return m_STAInvoker.Call<object>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseShapeInternal)this).Position;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the type of the shape.
        /// </summary>
        ShapeTypesInternal IMAShapeTrajectoryObject.Type
        {
            get
            {
                // Same routing and validity check, returning the shape type reported through
                // IBaseShapeInternal.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ShapeTypesInternal> callWrapper = (STAInvoker.STACallWrapper<ShapeTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ShapeTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_Type");
                    return m_STAInvoker.Call<ShapeTypesInternal>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseShapeInternal)this).Type;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the type of the violation of the consistency of the shape object.
        /// </summary>
        TrajectoryViolationTypesInternal IMAShapeTrajectoryObject.Violation
        {
            get
            {
                // Forwards to the internal Violation, that is, the trajectory object's own
                // violation kind.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<TrajectoryViolationTypesInternal> callWrapper = (STAInvoker.STACallWrapper<TrajectoryViolationTypesInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<TrajectoryViolationTypesInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.get_Violation");
                    return m_STAInvoker.Call<TrajectoryViolationTypesInternal>(callWrapper);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IShapeTrajectoryObjectInternal)this).Violation;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Adds an alias for the specified property.
        /// </summary>
        /// <param name="PropertyName">Name of the property for which an alias is added.</param>
        bool IMAShapeTrajectoryObject.AddAlias(string PropertyName)
        {
            // The delegate type carries the string argument as its second type parameter, and
            // PropertyName is passed through the STA call unchanged.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> callWrapper = (STAInvoker.STACallWrapper<bool, string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, string>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.AddAlias");
                return m_STAInvoker.Call<bool, string>(callWrapper, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Connects a start or end node of the shape via the specified connection point.
        /// </summary>
        bool IMAShapeTrajectoryObject.ConnectToConnectionPoint(ShapeReferenceTypeInternal Reference, object ConnectionPoint, double Offset)
        {
            // The three arguments are marshalled unchanged. On the right thread the call reaches
            // the public ConnectToConnectionPoint, which returns false when no connection point
            // matches.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, object, double> callWrapper = (STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, object, double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, object, double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.ConnectToConnectionPoint");
                return m_STAInvoker.Call<bool, ShapeReferenceTypeInternal, object, double>(callWrapper, Reference, ConnectionPoint, Offset);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IShapeTrajectoryObjectInternal)this).ConnectToConnectionPoint(Reference, ConnectionPoint, Offset);
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Connects a start or end node of the shape to a road lane.
        /// </summary>
        bool IMAShapeTrajectoryObject.ConnectToRoadLane(ShapeReferenceTypeInternal Reference, IMARoadConnnectionPoint RoadConnectionPoint, RouteDirectionTypeInternal Direction)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, IMARoadConnnectionPoint, RouteDirectionTypeInternal> callWrapper = (STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, IMARoadConnnectionPoint, RouteDirectionTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, IMARoadConnnectionPoint, RouteDirectionTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.ConnectToRoadLane");
                return m_STAInvoker.Call<bool, ShapeReferenceTypeInternal, IMARoadConnnectionPoint, RouteDirectionTypeInternal>(callWrapper, Reference, RoadConnectionPoint, Direction);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // The COM connection point is cast to IRoadConnectionPointInternal before
                    // forwarding. ConnectToRoadLane then needs it to be a
                    // RoadConnectionPointAutomation.
                    return ((IShapeTrajectoryObjectInternal)this).ConnectToRoadLane(Reference, (IRoadConnectionPointInternal)RoadConnectionPoint, Direction);
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Connects a start or end node of the shape to a start or end node of another trajectory shape.
        /// </summary>
        bool IMAShapeTrajectoryObject.ConnectToTrajectory(ShapeReferenceTypeInternal SourceReference, IMAShapeTrajectoryObject Trajectory, ShapeReferenceTypeInternal TargetReference)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, IMAShapeTrajectoryObject, ShapeReferenceTypeInternal> callWrapper = (STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, IMAShapeTrajectoryObject, ShapeReferenceTypeInternal>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, ShapeReferenceTypeInternal, IMAShapeTrajectoryObject, ShapeReferenceTypeInternal>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMAShapeTrajectoryObject.ConnectToTrajectory");
                return m_STAInvoker.Call<bool, ShapeReferenceTypeInternal, IMAShapeTrajectoryObject, ShapeReferenceTypeInternal>(callWrapper, SourceReference, Trajectory, TargetReference);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // The COM trajectory is cast to IShapeTrajectoryObjectInternal, and
                    // ConnectToTrajectory in turn casts it to this class. Only trajectories
                    // wrapped by ShapeTrajectoryObjectAutomation can therefore be targets.
                    return ((IShapeTrajectoryObjectInternal)this).ConnectToTrajectory(SourceReference, (IShapeTrajectoryObjectInternal)Trajectory, TargetReference);
                }

                throw new COMException("Object is invalid.");
            }
        }
        #endregion
    }
}
