/*
 * Exposes a junction's environment objects to COM automation as a list of
 * JunctionEnvironmentObjectAutomation wrappers kept in step with the junction's read-only object
 * list. The constructor builds one wrapper per existing object and subscribes to the list's change
 * event. The event handler then adds, drops or invalidates wrappers as the junction changes. The
 * public members work on the junction and the wrapper list directly. The explicit
 * IMAJunctionEnvironmentObjects members marshal each call through an STAInvoker, check validity
 * inside an AutomationFlag scope and forward to them. DisableElement undoes the subscription and
 * invalidates every wrapper, after which the explicit members throw COMException.
 */
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAJunctionEnvironmentObjects))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionTrafficObjectsAutomation : ValidElement, IMAJunctionEnvironmentObjects, IJunctionEnvironmentObjectsInternal, IEnvironmentObjectsInternal
    {
        /// <summary>
        /// The wrapped junction, non-null from construction until DisableElement clears it.
        /// </summary>
        private Junction encapsulatedObject = null;
        /// <summary>
        /// One wrapper per junction object, in the order they were added here. Replace appends at
        /// the end, so indexes from Item need not match positions in the junction's own list.
        /// </summary>
        private List<JunctionEnvironmentObjectAutomation> junctionEnvironmentObjectList = null;
        /// <summary>
        /// Every explicit interface member asks this whether the call must be marshalled to another
        /// thread before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        public JunctionTrafficObjectsAutomation(Junction junction)
        {
            if (null == junction)
            {
                throw new ArgumentNullException("Collection");
            }
            // The handler is subscribed before the wrappers are built. The junction's list must be
            // a ReadOnlyObservableCollectionWithPublicEvents at run time, or this cast throws
            // InvalidCastException.
            encapsulatedObject = junction;
            ((ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>)encapsulatedObject.ReadOnlyObjectList).CollectionChangedEvent += new NotifyCollectionChangedEventHandler(ObjectList_CollectionChangedEvent);
            InitAutomationCollection();
        }

        /// <summary>
        /// Wrappers are invalidated first, so callers still holding one see the invalid state. The
        /// handler is then detached; unsubscribing with a fresh delegate works because delegates
        /// over the same target and method compare equal.
        /// </summary>
        protected override void DisableElement()
        {
            foreach (JunctionEnvironmentObjectAutomation jEO in junctionEnvironmentObjectList)
            {
                jEO.IsValid = false;
            }
            ((ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>)encapsulatedObject.ReadOnlyObjectList).CollectionChangedEvent -= new NotifyCollectionChangedEventHandler(ObjectList_CollectionChangedEvent);
            encapsulatedObject = null;
        }

        /// <summary>
        /// Builds the wrapper list from scratch; every item must be a JunctionObject, or the cast
        /// throws.
        /// </summary>
        private void InitAutomationCollection()
        {
            junctionEnvironmentObjectList = new List<JunctionEnvironmentObjectAutomation>();
            foreach (var eObject in encapsulatedObject.ReadOnlyObjectList)
            {
                junctionEnvironmentObjectList.Add(new JunctionEnvironmentObjectAutomation((JunctionObject)eObject));
            }
        }

        /// <summary>
        /// Mirrors junction list changes into the wrapper list. Wrappers are matched to junction
        /// objects by both Name and ObjectID, and a wrapper that is dropped is also marked invalid.
        /// </summary>
        private void ObjectList_CollectionChangedEvent(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // Each new item gets a fresh wrapper appended at the end.
                    foreach (JunctionObject junctionObject in e.NewItems)
                    {
                        junctionEnvironmentObjectList.Add(new JunctionEnvironmentObjectAutomation(junctionObject));
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:

                    // Only the first old and the first new item are read, so a multi-item replace
                    // affects just one wrapper.
                    JunctionObject newObject = (JunctionObject)e.NewItems[0];
                    JunctionObject oldObject = (JunctionObject)e.OldItems[0];
                    foreach (var objectAutomation in junctionEnvironmentObjectList)
                    {
                        if (objectAutomation.Name.Equals(oldObject.Name))
                        {
                            if (objectAutomation.ObjectID.Equals(oldObject.ID))
                            {
                                // The break right after Remove is required, because continuing a
                                // foreach over the List after removing from it throws
                                // InvalidOperationException.
                                junctionEnvironmentObjectList.Remove(objectAutomation);
                                objectAutomation.IsValid = false;
                                break;
                            }
                        }
                    }
                    // The new wrapper is added even if no old wrapper matched.
                    junctionEnvironmentObjectList.Add(new JunctionEnvironmentObjectAutomation(newObject));
                    break;
                case NotifyCollectionChangedAction.Remove:

                    // Old items without a matching wrapper are skipped, and each removal stops at
                    // the first match.
                    foreach (JunctionObject junctionObject in e.OldItems)
                    {
                        foreach (JunctionEnvironmentObjectAutomation objectAutomation in junctionEnvironmentObjectList)
                        {
                            if (objectAutomation.Name.Equals(junctionObject.Name))
                            {
                                if (objectAutomation.ObjectID.Equals(junctionObject.ID))
                                {
                                    junctionEnvironmentObjectList.Remove(objectAutomation);
                                    objectAutomation.IsValid = false;
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:

                    // Every wrapper is invalidated before the list is emptied.
                    foreach (JunctionEnvironmentObjectAutomation objectAutomation in junctionEnvironmentObjectList)
                    {
                        objectAutomation.IsValid = false;
                    }
                    junctionEnvironmentObjectList.Clear();
                    break;
                // Moves change neither membership nor validity, so the wrapper order is left as
                // is.
                case NotifyCollectionChangedAction.Move:
                default:
                    break;
            }
        }

        /// <summary>
        /// The handler is detached around AddEnvironmentObject so that an Add event raised by the
        /// junction does not create a second wrapper for the same object. The single wrapper is
        /// then created here, after X and Y are set.
        /// </summary>
        public object Add(double X, double Y)
        {
            (encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent -= ObjectList_CollectionChangedEvent;
            JunctionObject newEnvironmentObject = (JunctionObject)encapsulatedObject.AddEnvironmentObject(new JunctionObject(encapsulatedObject));
            (encapsulatedObject.ReadOnlyObjectList as ReadOnlyObservableCollectionWithPublicEvents<IEnvironmentObject>).CollectionChangedEvent += ObjectList_CollectionChangedEvent;
            // A null result from the junction means no object was added, and null goes back to the
            // caller.
            if (newEnvironmentObject != null)
            {
                newEnvironmentObject.X = X;
                newEnvironmentObject.Y = Y;

                JunctionEnvironmentObjectAutomation newAutomation = new JunctionEnvironmentObjectAutomation(newEnvironmentObject);
                junctionEnvironmentObjectList.Add(newAutomation);
                return newAutomation;
            }
            return null;
        }

        public int Count
        {
            get { return junctionEnvironmentObjectList.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return new GenericEnumeratorWrapper(junctionEnvironmentObjectList.GetEnumerator());
        }

        /// <summary>
        /// Valid indexes run from 0 to Count - 1. With three wrappers, Index 3 or -1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object Item(int Index)
        {
            if (Index >= 0 && Index < junctionEnvironmentObjectList.Count)
            {
                return junctionEnvironmentObjectList[Index];
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Returns false for anything that is not one of these wrappers, for an already invalid
        /// wrapper, or when the junction refuses the deletion. The wrapper list is not changed
        /// here; it follows only through the handler, if the junction raises a Remove event.
        /// </summary>
        public bool Remove(object TrafficObject)
        {
            if (TrafficObject is JunctionEnvironmentObjectAutomation)
            {
                JunctionEnvironmentObjectAutomation roeA = (JunctionEnvironmentObjectAutomation)TrafficObject;
                if (!roeA.IsValid)
                {
                    return false;
                }
                if (!encapsulatedObject.DeleteEnvironmentObject(roeA.ObjectID))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #region IMAJunctionEnvironmentObjects

        /// <summary>
        /// Calls that need marshalling re-enter this same getter through m_STAInvoker. Otherwise
        /// the AutomationFlag scope wraps the validity check and the forwarded call, and it is
        /// disposed even when COMException is thrown.
        /// </summary>
        int IMAJunctionEnvironmentObjects.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<int>(() => ((IMAJunctionEnvironmentObjects)this).Count);
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (var automationFlag = new AutomationFlag())
                    {
                        if (IsValid)
                        {
                            return ((IEnvironmentObjectsInternal)this).Count;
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
        /// Uses the same marshalling and validity pattern as Count, forwarding X and Y unchanged to
        /// Add.
        /// </summary>
        object IMAJunctionEnvironmentObjects.Add(double X, double Y)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = new STAInvoker.STACallWrapper<object, double, double>(((IMAJunctionEnvironmentObjects)this).Add);
                return m_STAInvoker.Call(d, X, Y);
            }
            else
            {
                using (var automationFlag = new AutomationFlag())
                {
                    if (IsValid)
                    {
                        return ((IJunctionEnvironmentObjectsInternal)this).Add(X, Y);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to GetEnumerator, whose enumerator walks the wrapper list.
        /// </summary>
        global::System.Collections.IEnumerator IMAJunctionEnvironmentObjects.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = new STAInvoker.STACallWrapper<global::System.Collections.IEnumerator>(((IMAJunctionEnvironmentObjects)this).GetEnumerator);
                return m_STAInvoker.Call(d);
            }
            else
            {
                using (var automationFlag = new AutomationFlag())
                {
                    if (IsValid)
                    {
                        return ((IEnvironmentObjectsInternal)this).GetEnumerator();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Out-of-range indexes surface as the ArgumentOutOfRangeException thrown by Item.
        /// </summary>
        object IMAJunctionEnvironmentObjects.Item(int Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = new STAInvoker.STACallWrapper<object, int>(((IMAJunctionEnvironmentObjects)this).Item);
                return m_STAInvoker.Call(d, Index);
            }
            else
            {
                using (var automationFlag = new AutomationFlag())
                {
                    if (IsValid)
                    {
                        return ((IEnvironmentObjectsInternal)this).Item(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// An invalid collection throws COMException, whereas passing in an invalid wrapper only
        /// makes Remove return false.
        /// </summary>
        bool IMAJunctionEnvironmentObjects.Remove(object TrafficObject)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = new STAInvoker.STACallWrapper<bool, object>(((IMAJunctionEnvironmentObjects)this).Remove);
                return m_STAInvoker.Call(d, TrafficObject);
            }
            else
            {
                using (var automationFlag = new AutomationFlag())
                {
                    if (IsValid)
                    {
                        return ((IEnvironmentObjectsInternal)this).Remove(TrafficObject);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        #endregion
    }
}
