/*
 * Exposes the environment objects of one road to automation clients as a list of
 * RoadEnvironmentObjectAutomation wrappers kept beside the road's own object list. The constructor
 * builds the wrappers from ReadOnlyObjectList and subscribes to its CollectionChangedEvent, so
 * later additions, removals, replacements and resets on the road are mirrored in list, and
 * wrappers that are dropped are marked invalid. The two Add methods create the RoadObject through
 * the road themselves, detach the handler around that call and append the wrapper directly. Each
 * explicit IMARoadEnvironmentObjects member first hands the call to m_STAInvoker when
 * InvokeRequired, then checks validity and forwards to the public members. DisableElement ends the
 * link to the road.
 */
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// A list of road environment objects that belong to one spezific road in the scenario.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IMARoadEnvironmentObjects))]
    public class RoadTrafficObjectsAutomation : ValidElement, IMARoadEnvironmentObjects, IRoadEnvironmentObjectsInternal, IEnvironmentObjectsInternal
    {
        /// <summary>
        /// Per-instance invoker; the explicit interface members ask it whether the call has to be
        /// passed through it before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The road whose object list is mirrored; it is set to null by DisableElement.
        /// </summary>
        private torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Road encapsulatedObject;
        /// <summary>
        /// One wrapper per environment object of the road, filled at construction and kept in step
        /// by the event handler and the two Add methods.
        /// </summary>
        private List<RoadEnvironmentObjectAutomation> list;

        /// <summary>
        /// Subscribing before InitAutomationCollection means the handler is in place once the
        /// initial wrappers exist; a null road throws before any state is touched.
        /// </summary>
        public RoadTrafficObjectsAutomation(Road road)
        {
            // check arguments
            if (null == road)
                throw new ArgumentNullException("Collection");

            encapsulatedObject = road;
            (this.encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent += ObjectList_CollectionChangedEvent;
            InitAutomationCollection();
        }

        /// <summary>
        /// Invalidates every wrapper handed out, then detaches from the road's list so no further
        /// events reach this instance before the road reference is released.
        /// </summary>
        protected override void DisableElement()
        {
            foreach (RoadEnvironmentObjectAutomation ro in list)
                ro.IsValid = false;
            (this.encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent -= ObjectList_CollectionChangedEvent;
            this.encapsulatedObject = null;
        }

        /// <summary>
        /// Width from the reference line to the outer edge of the leftmost lane of the section,
        /// measured under the road's LineInterpretation; AddNextToRoad adds the caller's offset to
        /// it.
        /// </summary>
        private double GetDistanceRefLineToLeftBorder(LaneSection laneSection)
        {
            return laneSection.LeftWidth(laneSection.LeftMostLaneIndex, this.encapsulatedObject.LineInterpretation);
        }

        /// <summary>
        /// Same measure toward the rightmost lane; the result is used as a positive width and
        /// negated by AddNextToRoad to place the object on the right.
        /// </summary>
        private double GetDistanceRefLineToRightBorder(LaneSection laneSection)
        {
            return laneSection.RightWidth(laneSection.RightMostLaneIndex, this.encapsulatedObject.LineInterpretation);
        }

        /// <summary>
        /// Each item of the road's list is cast to RoadObject, so every environment object of the
        /// road must be a RoadObject here.
        /// </summary>
        private void InitAutomationCollection()
        {
            this.list = new List<RoadEnvironmentObjectAutomation>();
            foreach (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IEnvironmentObject environmentObject in this.encapsulatedObject.ReadOnlyObjectList)
            {
                this.list.Add(new RoadEnvironmentObjectAutomation((RoadObject)environmentObject));
            }
        }

        /// <summary>
        /// Mirrors changes of the road's object list into list; wrappers are matched to road
        /// objects by equal Name and ObjectID, not by reference.
        /// </summary>
        private void ObjectList_CollectionChangedEvent(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Every added item gets a new wrapper appended at the end of list, regardless
                    // of the index at which the road inserted it.
                    foreach (RoadObject newObject in e.NewItems)
                    {
                        this.list.Add(new RoadEnvironmentObjectAutomation(newObject));
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (RoadObject oldObject in e.OldItems)
                    {
                        foreach (RoadEnvironmentObjectAutomation objectAutomation in this.list)
                        {
                            // Only the first wrapper with the same Name and ID is removed; the
                            // break leaves the inner loop at once, so list is not enumerated again
                            // after it has been changed.
                            if (objectAutomation.Name.Equals(oldObject.Name) && objectAutomation.ObjectID.Equals(oldObject.ID))
                            {
                                this.list.Remove(objectAutomation);
                                // The removed wrapper is invalidated as well, so clients still
                                // holding it see it as no longer valid.
                                objectAutomation.IsValid = false;
                                break;
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    {
                        // Only the first new and old items are used; the old wrapper is found and
                        // invalidated as for Remove and the new one is appended at the end.
                        RoadObject newObject = (RoadObject)e.NewItems[0];
                        RoadObject oldObject = (RoadObject)e.OldItems[0];
                        foreach (RoadEnvironmentObjectAutomation roadEnvironmentObjectAutomation in this.list)
                        {
                            if (roadEnvironmentObjectAutomation.Name.Equals(oldObject.Name) && roadEnvironmentObjectAutomation.ObjectID.Equals(oldObject.ID))
                            {
                                this.list.Remove(roadEnvironmentObjectAutomation);
                                roadEnvironmentObjectAutomation.IsValid = false;
                                break;
                            }
                        }
                        this.list.Add(new RoadEnvironmentObjectAutomation(newObject));
                        break;
                    }

                case NotifyCollectionChangedAction.Reset:
                    // A reset invalidates all current wrappers before clearing, since the road no
                    // longer reports which objects remain.
                    foreach (RoadEnvironmentObjectAutomation roadEnvironmentObjectAutomation in this.list)
                        roadEnvironmentObjectAutomation.IsValid = false;
                    this.list.Clear();
                    break;

                // Moves change no membership, so list keeps its order and no wrapper changes.
                case NotifyCollectionChangedAction.Move:
                    break;

                default:
                    break;
            }
            return;
        }

        /// <summary>
        /// The handler is detached around AddEnvironmentObject so the Add event of that call does
        /// not append a wrapper of its own, which would leave two wrappers for one object once the
        /// wrapper below is added.
        /// </summary>
        public object Add(double S, double D)
        {
            (this.encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent -= this.ObjectList_CollectionChangedEvent;
            RoadObject roadObject = (RoadObject)this.encapsulatedObject.AddEnvironmentObject(new RoadObject(this.encapsulatedObject));
            (this.encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent += this.ObjectList_CollectionChangedEvent;
            // S and D are set only after the road has accepted the object; if the road returns
            // null, nothing is added to list and null is returned.
            if (null != roadObject)
            {
                roadObject.S = S;
                roadObject.D = D;
                RoadEnvironmentObjectAutomation roadEnvironmentObjectAutomation = new RoadEnvironmentObjectAutomation(roadObject);
                this.list.Add(roadEnvironmentObjectAutomation);
                return roadEnvironmentObjectAutomation;
            }
            return null;
        }

        /// <summary>
        /// Places a new object at station S beside the road: D is the width from the reference line
        /// to the road's outer border in the lane section at S, plus Offset, with a negative sign
        /// on the right side.
        /// </summary>
        public object AddNextToRoad(double S, double Offset, EnvironmentObjectSideInternal Side)
        {
            (this.encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent -= this.ObjectList_CollectionChangedEvent;
            RoadObject roadObject = (RoadObject)this.encapsulatedObject.AddEnvironmentObject(new RoadObject(this.encapsulatedObject));
            (this.encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent += this.ObjectList_CollectionChangedEvent;
            if (null != roadObject)
            {
                roadObject.S = S;
                // Starts from the last lane section so that an S beyond the end of every section
                // still uses the last one.
                LaneSection laneSection = this.encapsulatedObject.LaneSections[this.encapsulatedObject.LaneSections.Count - 1];
                foreach (LaneSection current in this.encapsulatedObject.LaneSections)
                {
                    // Picks the first section whose end S + Length is not below S, so a value on a
                    // shared boundary goes to the earlier section. Example: sections [0, 50) and
                    // [50, 80); S = 60 skips the first because 0 + 50 < 60 and picks the second
                    // because 50 + 30 = 80 is not below 60; S = 100 keeps the last section.
                    if (!(current.S + current.Length < S))
                    {
                        laneSection = current;
                        break;
                    }
                }
                switch (Side)
                {
                    case EnvironmentObjectSideInternal.Left:
                        roadObject.D = this.GetDistanceRefLineToLeftBorder(laneSection) + Offset;
                        break;
                    case EnvironmentObjectSideInternal.Right:
                        // Example: a right width of 7.5 with Offset 2 gives D = (7.5 + 2) * -1 =
                        // -9.5; a value of Side other than Left or Right leaves D as the new
                        // RoadObject set it.
                        roadObject.D = (this.GetDistanceRefLineToRightBorder(laneSection) + Offset) * -1.0;
                        break;
                    default:
                        break;
                }
                RoadEnvironmentObjectAutomation roadEnvironmentObjectAutomation = new RoadEnvironmentObjectAutomation(roadObject);
                this.list.Add(roadEnvironmentObjectAutomation);
                return roadEnvironmentObjectAutomation;
            }
            return null;
        }

        /// <summary>
        /// Number of objects in this list.
        /// </summary>
        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        /// <summary>
        /// Provides a enumerator for use in a foreach statement (for..in in JS)
        /// </summary>
        /// <returns>typed GenericEnumeratorWrapper for usage in C#</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // The wrapper enumerates list itself, so it follows the mirror of the road's objects
            // in the order wrappers were appended.
            return new GenericEnumeratorWrapper(this.list.GetEnumerator());
        }

        /// <summary>
        /// Returns an object of this list.
        /// </summary>
        /// <param name="Index">index of the object</param>
        /// <returns>Environment Object</returns>
        public object Item(int Index)
        {
            // Valid indices run from 0 to Count - 1; anything else, including a negative index,
            // throws instead of returning null.
            if (Index >= 0 && Index < this.list.Count)
            {
                return this.list[Index];
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Removes an traffic object from this list.
        /// </summary>
        /// <param name="TrafficObject">traffic object to remove from list</param>
        /// <returns>true, if deleted, otherwise false</returns>
        public bool Remove(object TrafficObject)
        {
            // Only wrappers of this type are accepted; any other argument, including null, gives
            // false.
            if (TrafficObject is RoadEnvironmentObjectAutomation)
            {
                RoadEnvironmentObjectAutomation stepAutomation = (RoadEnvironmentObjectAutomation)TrafficObject;

                // check if element is valid
                if (!stepAutomation.IsValid)
                    return false;

                // The road is asked to delete the object by its ID; in this class, wrappers leave
                // list only through the Remove, Replace and Reset branches of
                // ObjectList_CollectionChangedEvent, which stays subscribed here.
                if (!this.encapsulatedObject.DeleteEnvironmentObject((long)stepAutomation.ObjectID))
                    return false;

                return true;
            }

            return false;
        }

        int IMARoadEnvironmentObjects.Count
        {
            get
            {
                // When InvokeRequired, the getter is handed to m_STAInvoker as a delegate that
                // reads this same property, and its result is returned unchanged.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> call = new STAInvoker.STACallWrapper<int>(() => ((IMARoadEnvironmentObjects)this).Count);
                    return this.m_STAInvoker.Call<int>(call);
                }

                // Work is done inside an AutomationFlag scope; an instance that is no longer valid
                // raises a COMException instead of returning a count.
                using (AutomationFlag a = new AutomationFlag(true))
                {
                    if (base.IsValid)
                    {
                        return ((IEnvironmentObjectsInternal)this).Count;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Same pattern as Count: defer to m_STAInvoker when required, otherwise check validity and
        /// forward to the public Add, which is reached through IRoadEnvironmentObjectsInternal.
        /// </summary>
        object IMARoadEnvironmentObjects.Add(double S, double D)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, double, double> call = new STAInvoker.STACallWrapper<object, double, double>(((IMARoadEnvironmentObjects)this).Add);
                return this.m_STAInvoker.Call<object, double, double>(call, S, D);
            }

            using (new AutomationFlag(true))
            {
                if (base.IsValid)
                {
                    return ((IRoadEnvironmentObjectsInternal)this).Add(S, D);
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// All three arguments are forwarded unchanged to the invoker or to the public
        /// AddNextToRoad.
        /// </summary>
        object IMARoadEnvironmentObjects.AddNextToRoad(double S, double Offset, EnvironmentObjectSideInternal Side)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, double, double, EnvironmentObjectSideInternal> call = new STAInvoker.STACallWrapper<object, double, double, EnvironmentObjectSideInternal>(((IMARoadEnvironmentObjects)this).AddNextToRoad);
                return this.m_STAInvoker.Call<object, double, double, EnvironmentObjectSideInternal>(call, S, Offset, Side);
            }

            using (new AutomationFlag(true))
            {
                if (base.IsValid)
                {
                    return ((IRoadEnvironmentObjectsInternal)this).AddNextToRoad(S, Offset, Side);
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// The returned enumerator is created by the public GetEnumerator only while this instance
        /// is valid.
        /// </summary>
        System.Collections.IEnumerator IMARoadEnvironmentObjects.GetEnumerator()
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> call = new STAInvoker.STACallWrapper<System.Collections.IEnumerator>(((IMARoadEnvironmentObjects)this).GetEnumerator);
                return this.m_STAInvoker.Call<System.Collections.IEnumerator>(call);
            }

            using (new AutomationFlag(true))
            {
                if (base.IsValid)
                {
                    return ((IEnvironmentObjectsInternal)this).GetEnumerator();
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// Index checking is left to the public Item, so an out-of-range index raises
        /// ArgumentOutOfRangeException while an invalid instance raises COMException.
        /// </summary>
        object IMARoadEnvironmentObjects.Item(int Index)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, int> call = new STAInvoker.STACallWrapper<object, int>(((IMARoadEnvironmentObjects)this).Item);
                return this.m_STAInvoker.Call<object, int>(call, Index);
            }

            using (new AutomationFlag(true))
            {
                if (base.IsValid)
                {
                    return ((IEnvironmentObjectsInternal)this).Item(Index);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// False from this member comes from the public Remove; an invalid collection throws a
        /// COMException instead of returning false.
        /// </summary>
        bool IMARoadEnvironmentObjects.Remove(object TrafficObject)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> call = new STAInvoker.STACallWrapper<bool, object>(((IMARoadEnvironmentObjects)this).Remove);
                return this.m_STAInvoker.Call<bool, object>(call, TrafficObject);
            }

            using (new AutomationFlag(true))
            {
                if (base.IsValid)
                {
                    return ((IEnvironmentObjectsInternal)this).Remove(TrafficObject);
                }
                throw new COMException("Object is invalid.");
            }
        }
    }
}
