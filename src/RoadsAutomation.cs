/*
 * Mirrors a scenario's road collection, which must contain at least one item, as a list of
 * RoadAutomation wrappers for COM automation clients. The constructor wraps every existing road
 * and subscribes to the collection's CollectionChanged event. The handler keeps the wrapper list
 * in step by inserting, removing, moving or replacing wrappers at the reported indices, and marks
 * each dropped wrapper invalid. The IMARoads members route through the STAInvoker and an IsValid
 * check to the public Count, Add, Item, GetEnumerator and Remove. Add and Remove change only the
 * underlying collection and rely on the event handler to update the wrappers. DisableElement
 * invalidates all wrappers and unsubscribes.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using D4 = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using System.Linq;

using torneTec.ModelDesk.Shared;
using torneTec.Common;


#pragma warning disable IDE0022
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates access to the project's roads.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMARoads))]
    [ComVisible(true)]
    public class RoadsAutomation : ValidElement, IMARoads, IRoadsInternal
    {
        /// <summary>
        /// Per-instance invoker consulted first by every IMARoads member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        // The collection of roads in the objects database.
        private ObservableCollection<RoadAutomation> roads;

        #region Constructors

        /// <summary>
        /// The argument is the live data collection: this object holds it and listens to its
        /// changes rather than copying it once.
        /// </summary>
        public RoadsAutomation(D4.ObservableCollectionWithAtLeastOneItem<D4.Road> Roads)
        {
            if (Roads == null)
            {
                throw new System.ArgumentNullException("Roads");
            }

            encapsulatedObject = Roads;
            // Subscribing before the wrappers are built means that a change raised during the loop
            // would already reach the handler.
            Roads.CollectionChanged += Roads_CollectionChanged;

            roads = new ObservableCollection<RoadAutomation>();

            // Wrappers are created in the same order as the roads, so wrapper index i always
            // refers to road index i.
            foreach (D4.Road road in Roads)
            {
                roads.Add(new RoadAutomation(road));
            }
        }
        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Invalidates every wrapper and detaches the handler so that later changes to the data
        /// collection no longer reach this object.
        /// </summary>
        protected override void DisableElement()
        {
            foreach (var item in roads)
            {
                item.IsValid = false;
            }

            // Needs encapsulatedObject to still be set, so this must run before the field is
            // cleared on the next line.
            encapsulatedObject.CollectionChanged -= Roads_CollectionChanged;
            encapsulatedObject = null;
        }
        #endregion Overrides

        #region Event Handlers
        /// <summary>
        /// Applies a data collection change to the wrapper list using the indices from the event,
        /// which assumes both lists are aligned beforehand.
        /// </summary>
        private void Roads_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // New wrappers go in at the reported start index and the index advances per
                    // item, so two roads added at index 3 land at 3 and 4.
                    index = e.NewStartingIndex;

                    foreach (D4.Road newRoad in e.NewItems)
                    {
                        roads.Insert(index, new RoadAutomation(newRoad));
                        index++;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // The index is not advanced because RemoveAt shifts later items down; removing
                    // two roads at index 2 takes out the original items 2 and 3.
                    index = e.OldStartingIndex;

                    foreach (D4.Road oldRoad in e.OldItems)
                    {
                        // Each removed wrapper is marked invalid before it leaves the list, so COM
                        // clients still holding it get a COMException.
                        roads[index].IsValid = false;
                        roads.RemoveAt(index);
                    }

                    break;

                case NotifyCollectionChangedAction.Move:
                    // A single move at the reported indices, matching one relocated road.
                    roads.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // The old wrapper at the position is invalidated, and a fresh wrapper for the
                    // first new item takes its place.
                    roads[e.OldStartingIndex].IsValid = false;
                    roads[e.OldStartingIndex] = new RoadAutomation((D4.Road)e.NewItems[0]);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // On reset every wrapper is invalidated and the list is emptied.
                    foreach (var item in roads)
                    {
                        item.IsValid = false;
                    }

                    roads.Clear();
                    break;
            }
        }

        #endregion

        #region Interface handling

        /// <summary>
        /// The data collection this object mirrors; set in the constructor and cleared by
        /// DisableElement.
        /// </summary>
        D4.ObservableCollectionWithAtLeastOneItem<D4.Road> encapsulatedObject;

        /// <summary>
        /// Count as seen by COM, taken from the wrapper list after the thread and validity checks.
        /// </summary>
        int IMARoads.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> dlg = delegate()
                    {
                        return ((IMARoads)this).Count;
                    };
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IRoadsInternal)this).Count;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Creates a road through the public Add and casts the internal result to the COM interface
        /// type.
        /// </summary>
        IMARoad IMARoads.Add()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMARoad> dlg = delegate()
                {
                    return ((IMARoads)this).Add();
                };
                return m_STAInvoker.Call(dlg);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return (IMARoad)((IRoadsInternal)this).Add();
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Hands COM an enumerator over the wrapper list once the validity check passes.
        /// </summary>
        IEnumerator IMARoads.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> dlg = delegate()
                {
                    return ((IMARoads)this).GetEnumerator();
                };
                return m_STAInvoker.Call(dlg);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((IRoadsInternal)this).GetEnumerator();
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The lookup key is passed through unchanged; the public Item decides whether it is an
        /// index or a name.
        /// </summary>
        IMARoad IMARoads.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMARoad, object> dlg = delegate(object obj)
                {
                    return ((IMARoads)this).Item(obj);
                };
                return m_STAInvoker.Call(dlg, Variable);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return (IMARoad)((IRoadsInternal)this).Item(Variable);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Removes a road given as a wrapper or a name; the public Remove returns false for any
        /// other key type.
        /// </summary>
        bool IMARoads.Remove(object Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> dlg = delegate(object value)
                {
                    return ((IMARoads)this).Remove(value);
                };
                return m_STAInvoker.Call(dlg, Value);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((IRoadsInternal)this).Remove(Value);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        #endregion

        #region IRoadsInternal Members

        /// <summary>
        /// Counts wrappers rather than data items; the two stay equal as long as the change handler
        /// keeps them aligned.
        /// </summary>
        public int Count
        {
            get
            {
                return roads.Count;
            }
        }

        /// <summary>
        /// The enumerator runs over the RoadAutomation wrappers, not over the raw roads.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new GenericEnumeratorWrapper(roads.GetEnumerator());
        }

        public IRoadInternal Item(object Variable)
        {

            // Integer keys are zero-based positions, and anything outside 0 to Count-1 throws.
            if (Variable is int)
            {
                int index = (int)Variable;

                if (index < 0 || index >= roads.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return roads[index];
            }

            if (Variable is double)
            {
                // Double keys are truncated toward zero, so 2.7 selects index 2 and -0.5 becomes 0
                // and passes the range check.
                int index = (int)(double)Variable;

                if (index < 0 || index >= roads.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return roads[index];
            }

            if (Variable is string)
            {
                // Name keys return the first wrapper whose Name matches exactly; when none match,
                // control falls through to the throw below.
                foreach (var item in roads)
                {
                    if (item.Name == (string)Variable)
                    {
                        return item;
                    }
                }
            }

            // Reached for unmatched names and for any key that is not int, double or string.
            throw new System.ArgumentOutOfRangeException();
        }

        public IRoadInternal Add()
        {
            // With three existing roads the new one is named "Road 4"; the name comes from the
            // count only, so it may repeat an existing name.
            int actualCount = encapsulatedObject.Count;

            D4.Road newRoad = new();
            newRoad.Name = "Road " + (actualCount + 1).ToString();

            // Adding to the data collection raises CollectionChanged, and the handler appends the
            // matching wrapper before this call returns.
            encapsulatedObject.Add(newRoad);

            // A reference comparison confirms that the last wrapper is the one the handler just
            // created for this road.
            if (newRoad == roads.Last<RoadAutomation>().EncapsulatedObject)
            {
                return roads.Last<RoadAutomation>();
            }

            // Thrown when the last wrapper does not belong to the new road, for example if the
            // collection placed it somewhere other than the end.
            throw new ArgumentOutOfRangeException();
        }

        public bool Remove(object Value)
        {
            if (Value is RoadAutomation)
            {
                // Removing from the data collection triggers the handler, which invalidates the
                // wrapper and takes it out of the list; the collection's own bool result is
                // returned.
                return encapsulatedObject.Remove((Value as RoadAutomation).EncapsulatedObject);
            }

            if (Value is string)
            {
                // Only the first road whose name matches is removed, even if several share that
                // name.
                foreach (var item in roads)
                {
                    if (((string)Value).Equals(item.Name))
                    {
                        return encapsulatedObject.Remove(item.EncapsulatedObject);
                    }
                }

                return false;
            }

            return false;
        }

        #endregion
    }
}
#pragma warning restore IDE0022
