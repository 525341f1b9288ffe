/*
 * Keeps a COM-visible list of signal-group wrappers in step with a traffic-light controller's
 * SignalGroupList. The constructor wraps the existing groups and subscribes to the list's
 * CollectionChanged event; the handler then inserts, invalidates and removes wrappers at the
 * event's positions, so the wrapper list matches the controller's list index for index. Add and
 * Remove only ask the controller to change its list and leave updating the wrappers to that event.
 * Item, ItemById, Count and enumeration read the wrapper list. DisableElement invalidates every
 * wrapper and unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAV2XSignalGroups))]
    [ClassInterface(ClassInterfaceType.None)]
    public class V2XSignalGroupsAutomation : ValidElement, IMAV2XSignalGroups, IV2XSignalGroupsInternal
    {
        #region attributes

        /// <summary>
        /// Collection containing the signal groups
        /// </summary>
        private readonly ObservableCollection<V2XSignalGroupAutomation> signalGroups;
        /// <summary>
        /// The controller whose SignalGroupList is mirrored; DisableElement clears it after
        /// unsubscribing.
        /// </summary>
        private IV2XTrafficLightController encapsulatedObject;
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region construnctor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="trafficLightController">The traffic light controller</param>
        public V2XSignalGroupsAutomation(IV2XTrafficLightController trafficLightController)
        {
            if (trafficLightController == null)
            {
                throw new ArgumentNullException("trafficLightController");
            }

            //create neccessary properties    
            encapsulatedObject = trafficLightController;
            // This subscription is what keeps signalGroups current after construction; Add and
            // Remove depend on the handler running when the controller changes its list.
            encapsulatedObject.SignalGroupList.CollectionChanged += EncapsulatedObjectCollectionChanged;
            signalGroups = new ObservableCollection<V2XSignalGroupAutomation>();
            // Existing groups are wrapped in list order, so position i in signalGroups matches
            // position i in SignalGroupList from the start.
            foreach (var item in encapsulatedObject.SignalGroupList)
            {
                signalGroups.Add(new V2XSignalGroupAutomation(item));
            }
        }

        private void EncapsulatedObjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int startIndex;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New wrappers go in at consecutive positions starting at NewStartingIndex;
                    // for example, two groups added at index 2 become wrappers at 2 and 3, and the
                    // wrappers after them move back by two.
                    startIndex = e.NewStartingIndex;
                    foreach (var item in e.NewItems)
                    {
                        signalGroups.Insert(startIndex, new V2XSignalGroupAutomation((IV2XSignalGroup)item));
                        startIndex++;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Every removed item is taken out at the same index, because after RemoveAt
                    // the next wrapper slides into that slot; removing two groups from index 1
                    // removes the wrapper at 1 twice. Each wrapper is marked invalid first, so COM
                    // references already handed out stop answering.
                    startIndex = e.OldStartingIndex;
                    foreach (var item in e.OldItems)
                    {
                        // A negative starting index means the event carries no position, so the
                        // handler returns and leaves the wrapper list unchanged.
                        if (startIndex < 0)
                        {
                            return;
                        }

                        var automationObject = signalGroups[startIndex];
                        automationObject.IsValid = false;

                        signalGroups.RemoveAt(startIndex);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A reset carries no item details, so every wrapper is invalidated before the
                    // list is emptied.
                    foreach (var signalGroup in signalGroups)
                    {
                        signalGroup.IsValid = false;
                    }

                    signalGroups.Clear();
                    break;
            }
        }

        #endregion
        #region interface implementation
        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return signalGroups.Count;
            }
        }

        int IMAV2XSignalGroups.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters the same COM member, so the replayed call repeats the
                    // thread and validity checks on the STA thread.
                    STAInvoker.STACallWrapper<int> callWrapper = () => ((IMAV2XSignalGroups)this).Count;

                    return m_STAInvoker.Call(callWrapper);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IV2XSignalGroupsInternal)this).Count;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        object IMAV2XSignalGroups.Add()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object> callWrapper = ((IMAV2XSignalGroups)this).Add;

                return m_STAInvoker.Call(callWrapper);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Delegates to the public Add through the internal view, after the thread,
                    // flag and validity steps above.
                    return ((IV2XSignalGroupsInternal)this).Add();
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets the enumerator for the signal groups.
        /// </summary>
        /// <returns>An IEnumerator to enumerate all signal group elements.</returns>
        IEnumerator IMAV2XSignalGroups.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> callWrapper = ((IMAV2XSignalGroups)this).GetEnumerator;

                return m_STAInvoker.Call(callWrapper);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IV2XSignalGroupsInternal)this).GetEnumerator();
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Gets a Signal group from the collection.
        /// </summary>
        /// <param name="index">int index of the item.</param>
        object IMAV2XSignalGroups.Item(int index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, int> callWrapper = ((IMAV2XSignalGroups)this).Item;

                return m_STAInvoker.Call(callWrapper, index);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IV2XSignalGroupsInternal)this).Item(index);
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        object IMAV2XSignalGroups.ItemById(int id)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, int> callWrapper = ((IMAV2XSignalGroups)this).ItemById;

                return m_STAInvoker.Call(callWrapper, id);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IV2XSignalGroupsInternal)this).ItemById(id);
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Removes an object from the collection.
        /// </summary>
        /// <param name="Value">An object which is in the collection</param>
        bool IMAV2XSignalGroups.Remove(object Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> callWrapper = ((IMAV2XSignalGroups)this).Remove;

                return m_STAInvoker.Call(callWrapper, Value);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IV2XSignalGroupsInternal)this).Remove(Value);
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }
        #endregion
        #region Warpping work
        /// <summary>
        /// Adds a signal group to the encapsulated traffic light controller and returns it.
        /// </summary>
        /// <returns>Added Signal group.</returns>
        public object Add()
        {
            // The wrapper is not created here. Last returns the new group's wrapper only if, by
            // the time AddSignalGroup returns, the change handler has already inserted it at the
            // end of signalGroups.
            encapsulatedObject.AddSignalGroup(null);

            return signalGroups.Last();
        }

        /// <summary>
        /// Gets the enumerator for the signal groups.
        /// </summary>
        /// <returns>An IEnumerator to enumerate all signal group elements.</returns>
        public IEnumerator GetEnumerator()
        {
            // The enumerator over signalGroups is wrapped in GenericEnumeratorWrapper before it is
            // handed to callers.
            return new GenericEnumeratorWrapper(signalGroups.GetEnumerator());
        }

        /// <summary>
        /// Returns the Signal group at position index (indexing starts with 0).
        /// </summary>
        /// <param name="index">int index of the item.</param>
        /// <returns>Signal group at the specified index.</returns>
        public object Item(int index)
        {
            // Valid indexes run from 0 to Count - 1; with three groups, both 3 and -1 raise
            // ArgumentOutOfRangeException.
            if (index < 0 || index >= signalGroups.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            return signalGroups[index];
        }

        public object ItemById(int id)
        {
            // IDs below zero are rejected outright; otherwise the list is scanned once to count
            // matches and again to fetch the first, so with duplicate IDs the earliest wrapper in
            // list order is returned.
            if (id < 0 || signalGroups.Count(s => s.ID == id) == 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            return signalGroups.FirstOrDefault(s => s.ID == id);
        }

        /// <summary>
        /// If the object is not included in the collection, nothing happens.
        /// If value is an Integer, the signalGroup with the index specified in value is removed.
        /// If value is a V2XSignalGroup, the element will be removed if the element is in the collection.
        /// </summary>
        /// <param name="value">Argument could be an int for the index of the signal group, or a signalgroup.</param>
        public bool Remove(object value)
        {
            if (value is int)
            {
                int index = (int)value;
                // An integer is treated as a position in the controller's list, which matches the
                // wrapper list; out-of-range positions return false instead of throwing as Item
                // does. The group is removed by its ID, and its wrapper is removed by the change
                // handler.
                if (index >= 0 && encapsulatedObject.SignalGroupList.Count > index )
                {
                    if (encapsulatedObject.RemoveSignalGroup(encapsulatedObject.SignalGroupList[index].ID))
                    {
                        return true;
                    }
                }
                return false;
            }

            var automationObject = value as V2XSignalGroupAutomation;
            if (automationObject != null)
            {
                // Membership is checked by reference against the controller's own groups, so a
                // wrapper whose group is not in this controller's list returns false.
                if (encapsulatedObject.SignalGroupList.Any(x => x == automationObject.EncapsulatedObject))
                {
                    if (encapsulatedObject.RemoveSignalGroup(automationObject.EncapsulatedObject.ID))
                    {
                        return true;
                    }
                }

                return false;
            }

            // Any other argument type, including null, returns false.
            return false;
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Disables the signal groups element and its children.
        /// </summary>
        protected override void DisableElement()
        {
            // Every child wrapper is invalidated, so their COM members refuse calls once this
            // collection is disabled.
            foreach (var automationObject in signalGroups)
            {
                automationObject.IsValid = false;
            }

            // Unsubscribing before the controller reference is dropped stops list changes from
            // reaching this disabled collection.
            encapsulatedObject.SignalGroupList.CollectionChanged -= EncapsulatedObjectCollectionChanged;
            encapsulatedObject = null;
        }
        #endregion
    }

}
