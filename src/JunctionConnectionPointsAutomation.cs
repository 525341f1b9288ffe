/*
 * Presents a junction's connection points to COM automation clients as an indexed, enumerable list
 * of JunctionConnectionPointAutomation wrappers. The constructor wraps each item of the source
 * read-only observable collection. It then subscribes to the source's change event, so the wrapper
 * list keeps the source's order and length, and wrappers whose item leaves are marked invalid.
 * Each COM interface member hands itself to STAInvoker when InvokeRequired is true; otherwise it
 * opens an AutomationFlag scope, requires IsValid and forwards to the public Count, GetEnumerator
 * or Item. DisableElement invalidates all wrappers and detaches from the source event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using System.Runtime.InteropServices;

using torneTec.Common.Automation;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ComDefaultInterface(typeof(RoadGenerator.Automation.IMAConnectionPoints))]
    public class JunctionConnectionPointsAutomation :
        ValidElement, RoadGenerator.Automation.IMAConnectionPoints, RoadGenerator.Automation.Internal.IConnectionPointsInternal
    {
        /// <summary>
        /// One invoker per instance. When it reports InvokeRequired, each COM member passes a
        /// delegate that re-enters that same member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Wrappers kept in the same order as the source items, so an index carried by a source
        /// change event addresses the matching wrapper here.
        /// </summary>
        private ObservableCollection<JunctionConnectionPointAutomation> connectionPoints;
        private RoadNetworkElementAutomation owner;

        private torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ReadOnlyObservableCollectionWithPublicEvents<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended> encapsulatedObject;

        int RoadGenerator.Automation.IMAConnectionPoints.Count
        {
            get
            {
                // The lambda reads this same COM property again through the invoker, and the
                // invoker's result is returned unchanged.
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<System.Int32> sTAHandler = new STAInvoker.STACallWrapper<System.Int32>(() => ((RoadGenerator.Automation.IMAConnectionPoints)this).Count);
                    return m_STAInvoker.Call<System.Int32>(sTAHandler);
                }
                // The flag object spans the validity check and the delegated call, and it is
                // disposed even when the COMException is thrown.
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.IConnectionPointsInternal)this).Count;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        System.Collections.IEnumerator RoadGenerator.Automation.IMAConnectionPoints.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> sTAHandler = new STAInvoker.STACallWrapper<System.Collections.IEnumerator>(((RoadGenerator.Automation.IMAConnectionPoints)this).GetEnumerator);
                return m_STAInvoker.Call<System.Collections.IEnumerator>(sTAHandler);
            }
            using ((new AutomationFlag(true)))
            if (IsValid == true)
            {
                return ((RoadGenerator.Automation.Internal.IConnectionPointsInternal)this).GetEnumerator();
            }
            else
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }

        object RoadGenerator.Automation.IMAConnectionPoints.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                STAInvoker.STACallWrapper<System.Object, System.Object> sTAHandler = new STAInvoker.STACallWrapper<System.Object, System.Object>(((RoadGenerator.Automation.IMAConnectionPoints)this).Item);
                return m_STAInvoker.Call<System.Object, System.Object>(sTAHandler, Variable);
            }
            using ((new AutomationFlag(true)))
            if (IsValid == true)
            {
                return ((RoadGenerator.Automation.Internal.IConnectionPointsInternal)this).Item(Variable);
            }
            else
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }

        public JunctionConnectionPointsAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ReadOnlyObservableCollectionWithPublicEvents<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended> connectionPoints, RoadNetworkElementAutomation owner)
        {
            // Only the source collection is checked. Owner is stored as given and passed to every
            // wrapper, including those created later by change events.
            if (connectionPoints == null) throw new ArgumentNullException("ConnectionPoints");

            this.owner = owner;
            encapsulatedObject = connectionPoints;

            this.connectionPoints = new ObservableCollection<JunctionConnectionPointAutomation>();

            foreach (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended connectionPoint in connectionPoints)
                this.connectionPoints.Add(new JunctionConnectionPointAutomation(connectionPoint, owner));

            // Subscribing after the loop means later additions reach the list only through the
            // handler below.
            encapsulatedObject.CollectionChangedEvent += new NotifyCollectionChangedEventHandler(EncapsulatedObjectCollectionChanged);
        }

        private void EncapsulatedObjectCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            Int32 index;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // The index advances so a batch keeps its order: two items with
                        // NewStartingIndex 1 are inserted at positions 1 and 2.
                        index = e.NewStartingIndex;
                        foreach (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended newItem in e.NewItems)
                        {
                            connectionPoints.Insert(index, new JunctionConnectionPointAutomation(newItem, owner));
                            ++index;
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        // The index stays fixed because each RemoveAt shifts the following
                        // wrappers down. Removing two items from index 3 removes position 3 twice,
                        // invalidating each wrapper first so clients still holding it get the
                        // invalid-object error.
                        index = e.OldStartingIndex;
                        foreach (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended dummy in e.OldItems)
                        {
                            this.connectionPoints[index].IsValid = false;
                            connectionPoints.RemoveAt(index);
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Move:
                    {
                        // Moving the existing wrapper, instead of rewrapping, keeps the object
                        // that clients already hold valid at its new position. A single wrapper is
                        // moved from the starting indices.
                        this.connectionPoints.Move(e.OldStartingIndex, e.NewStartingIndex);
                        break;
                    }
                case NotifyCollectionChangedAction.Replace:
                    {
                        // The old wrapper is invalidated, and the same slot receives a wrapper for
                        // the first new item.
                        this.connectionPoints[e.OldStartingIndex].IsValid = false;
                        this.connectionPoints[e.OldStartingIndex] = new JunctionConnectionPointAutomation((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended)e.NewItems[0], this.owner);
                        break;
                    }
                // After a reset the list is cleared and refilled from the source, rewrapping every
                // item the source still holds.
                case NotifyCollectionChangedAction.Reset:
                    {
                        // Old wrappers are invalidated before the clear, because clients may still
                        // hold them after the list drops its references.
                        foreach (JunctionConnectionPointAutomation item in this.connectionPoints)
                            item.IsValid = false;

                        connectionPoints.Clear();
                        foreach (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IJunctionConnectionPointExtended connectionPoint in encapsulatedObject)
                            this.connectionPoints.Add(new JunctionConnectionPointAutomation(connectionPoint, owner));
                        break;
                    }
            }
        }

        protected override void DisableElement()
        {
            // Each child wrapper becomes invalid together with this collection.
            foreach (JunctionConnectionPointAutomation item in connectionPoints)
                item.IsValid = false;

            // Detaching stops source changes from reaching this disabled collection, and the
            // source reference is dropped.
            encapsulatedObject.CollectionChangedEvent -= new NotifyCollectionChangedEventHandler(EncapsulatedObjectCollectionChanged);
            encapsulatedObject = null;
        }

        public int Count
        {
            get
            {
                // Counts wrappers, which matches the source while change events are handled.
                return connectionPoints.Count;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // The list enumerator is wrapped in GenericEnumeratorWrapper, and this is the object
            // that the COM GetEnumerator member returns.
            return new Common.Types.Automation.GenericEnumeratorWrapper(connectionPoints.GetEnumerator());
        }

        public object Item(object Variable)
        {
            // Accepts an Int32 or a double. Any other type, including other boxed integer types,
            // throws ArgumentOutOfRangeException.
            if (Variable is Int32)
            {
                Int32 index = (Int32)Variable;

                if (index < 0 || index >= connectionPoints.Count)
                    throw new ArgumentOutOfRangeException();

                return connectionPoints[index];
            }
            else if (Variable is double)
            {
                Double index = (Double)Variable;
                // The cast truncates toward zero: 2.9 selects index 2, and -0.5 becomes 0 and
                // passes the range check.
                Int32 i = (Int32) index;

                if (i < 0 || i >= connectionPoints.Count)
                    throw new ArgumentOutOfRangeException();

                return connectionPoints[i];
            }
            else
                throw new ArgumentOutOfRangeException();
        }
    }
}
