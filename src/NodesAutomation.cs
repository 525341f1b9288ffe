/*
 * Exposes a road shape's node list to COM automation clients and keeps a parallel list of node
 * wrappers in step with it. The wrapper kind is chosen by the shape's network type: junction nodes
 * for a JunctionGraph, road nodes otherwise. Each exported IMANodes member first moves itself onto
 * the STAInvoker thread when needed, then checks IsValid under an AutomationFlag, then delegates
 * to the matching public member. Add, Remove and InsertAfter only call into the shape, and the
 * wrapper list changes solely in the collection-changed handler, which must have run before Add
 * and InsertAfter read their result back from that list. DisableElement invalidates every wrapper
 * and detaches the event handlers.
 */
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents the Road Generator's NodesAutomation class.
    /// </summary>
    [ComDefaultInterface(typeof(IMANodes))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NodesAutomation : ValidElement, IMANodes, INodesInternal
    {
        #region fields
        /// <summary>
        /// Parallel to the shape's ReadOnlyNodes, so the wrapper at index i wraps node i there;
        /// Item, InsertAfter and the Add/Remove/Move/Replace handling all depend on the two orders
        /// matching.
        /// </summary>
        private readonly ObservableCollection<NodeBase> nodes;
        /// <summary>
        /// Cleared by DisableElement, after which the internal members can no longer reach the
        /// shape.
        /// </summary>
        private ScenarioManagement.ScenarioAccess.Data.Road.Shape encapsulatedObject;
        /// <summary>
        /// Used by every exported member to re-run itself on the invoker's thread whenever
        /// InvokeRequired is true.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        /// <summary>
        /// Initializes a new instance of the NodesAutomation class.
        /// </summary>
        public NodesAutomation(ScenarioManagement.ScenarioAccess.Data.Road.Shape element)
        {
            // A null shape is rejected up front, because every member dereferences
            // encapsulatedObject.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            // ReadOnlyNodes must be a ReadOnlyObservableCollectionWithPublicEvents<INode>,
            // otherwise the "as" cast yields null and the subscription throws; this subscription
            // keeps the wrapper list in step with later node changes.
            this.encapsulatedObject = element;
            (this.encapsulatedObject.ReadOnlyNodes as ReadOnlyObservableCollectionWithPublicEvents<INode>).CollectionChangedEvent += EncapsulatedObjectCollectionChanged;

            // The initial fill wraps the nodes already present, in their existing order.
            this.nodes = new ObservableCollection<NodeBase>();
            foreach (INode node in this.encapsulatedObject.ReadOnlyNodes)
            {
                NodeBase item;
                // The wrapper kind is decided per shape and not per node, so every node of a
                // JunctionGraph shape must be a JunctionNode and every other node a RoadNode, or
                // the cast throws InvalidCastException.
                if (this.encapsulatedObject.Type == RoadNetworkTypes.JunctionGraph)
                {
                    // ChangeType is subscribed so that a type change requested on the wrapper is
                    // forwarded to the shape by ChangeJunctionTypeEventHandler.
                    item = new JunctionNodeAutomation((JunctionNode)node);
                    ((JunctionNodeAutomation)item).ChangeType += ChangeJunctionTypeEventHandler;
                }
                else
                {
                    // The road counterpart forwards through ChangeRoadTypeEventHandler.
                    item = new RoadNodeAutomation((RoadNode)node);
                    ((RoadNodeAutomation)item).ChangeType += ChangeRoadTypeEventHandler;
                }
                // Appending in enumeration order makes wrapper indices equal node indices.
                this.nodes.Add(item);
            }
        }

        #region Automation-Exported Members

        /// <summary>
        /// Gets the number of nodes in the collection.
        /// </summary>
        /// <remarks>
        /// <b>Read-only.</b></remarks>
        int IMANodes.Count
        {
            get
            {
                // Off the invoker's thread, the same exported member is wrapped in a delegate and
                // called again through STAInvoker, which then takes the else branch.
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> del = () => ((IMANodes)this).Count;
                    return this.m_STAInvoker.Call(del);
                }
                else
                {
                    // The flag lives for the whole call and is disposed by the using block even
                    // when the call throws.
                    using (new AutomationFlag(true))
                    {
                        // An invalidated collection reports COMException to the client instead of
                        // reaching a detached shape.
                        if (this.IsValid)
                        {
                            return ((INodesInternal)this).Count;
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
        /// Adds a new node to the collection.
        /// </summary>
        /// <returns>
        /// The new node.
        /// </returns>
        /// <seealso cref="Remove(object)"/>
        /// <seealso cref="InsertAfter(int)" />
        object IMANodes.Add()
        {
            // Same marshal, flag and validity pattern as Count.
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object> del = () => ((IMANodes)this).Add();
                return this.m_STAInvoker.Call(del);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The result is the wrapper created by the collection-changed handler, not
                        // a fresh object.
                        return ((INodesInternal)this).Add();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the iterator object for this collection.
        /// </summary>
        /// <remarks>
        /// <b>Read-only.</b></remarks>
        IEnumerator IMANodes.GetEnumerator()
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> del = () => ((IMANodes)this).GetEnumerator();
                return this.m_STAInvoker.Call(del);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The enumerator runs over the wrapper list, so clients receive automation
                        // objects and not raw nodes.
                        return ((INodesInternal)this).GetEnumerator();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        } // IMANodes GetEnumerator

        /// <summary>
        /// Inserts a new node into the collection directly after the node specified via the <i>Index</i> argument.
        /// </summary>
        /// <param name="Index">This parameter is zero based.</param>
        /// <returns>
        /// The new node.
        /// </returns>
        /// <seealso cref="Remove(object)"/>
        /// <seealso cref="Add()"/>
        object IMANodes.InsertAfter(int Index)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                // The index travels as the delegate argument, so the re-invoked call receives the
                // same value.
                STAInvoker.STACallWrapper<object, int> del = (x) => ((IMANodes)this).InsertAfter(x);
                return this.m_STAInvoker.Call(del, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Range checking happens in the public InsertAfter.
                        return ((INodesInternal)this).InsertAfter(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Accesses one element of the collection.
        /// </summary>
        /// <remarks>
        /// <b>Read-only.</b></remarks>
        /// <param name="Index">The index of the element</param>
        object IMANodes.Item(int Index)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, int> del = (x) => ((IMANodes)this).Item(x);
                return this.m_STAInvoker.Call(del, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // An out-of-range index makes Item throw ArgumentOutOfRangeException,
                        // which reaches the client as an error.
                        return ((INodesInternal)this).Item(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        } // IMANodes Item

        /// <summary>
        /// Removes a specified node from the collection.
        /// </summary>
        /// <param name="Value">
        /// Index (int type) or Node (NodeAutomation type) specifying a node to be removed from the collection.<br></br>
        /// If an index is specified then it is zero-based.
        /// </param>
        /// <returns>
        /// <b>True</b> if successful, otherwise <b>false</b>.
        /// </returns>
        /// <seealso cref="NodeAutomation" />
        /// <seealso cref="Add()"/>
        /// <seealso cref="InsertAfter(int)" />
        bool IMANodes.Remove(object Value)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> del = (x) => ((IMANodes)this).Remove(x);
                return this.m_STAInvoker.Call(del, Value);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Any argument type is accepted here; the public Remove decides how to
                        // interpret it.
                        return ((INodesInternal)this).Remove(Value);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Disables child elements of this object.
        /// </summary>
        protected override void DisableElement()
        {
            // Each wrapper is invalidated, so clients still holding it get COMException, and its
            // ChangeType handler is removed.
            foreach (NodeBase item in this.nodes)
            {
                item.IsValid = false;
                // The runtime type check picks which of the two handlers to detach.
                if (item is RoadNodeAutomation)
                {
                    ((RoadNodeAutomation)item).ChangeType -= ChangeRoadTypeEventHandler;
                }
                else if (item is JunctionNodeAutomation)
                {
                    ((JunctionNodeAutomation)item).ChangeType -= ChangeJunctionTypeEventHandler;
                }
            }
            (this.encapsulatedObject.ReadOnlyNodes as ReadOnlyObservableCollectionWithPublicEvents<INode>).CollectionChangedEvent -= EncapsulatedObjectCollectionChanged;
            // The shape's event was unsubscribed first, so no handler can run with a null shape
            // afterwards.
            this.encapsulatedObject = null;
        }

        /// <summary>
        /// Forwards a junction wrapper's type request to the shape; the JunctionShape cast matches
        /// the constructor, which creates junction wrappers only for JunctionGraph shapes.
        /// </summary>
        private void ChangeJunctionTypeEventHandler(object sender, ChangeJunctionSectionTypeEventArgs e)
        {
            ((JunctionShape)this.encapsulatedObject).ChangeNodeType((INode)((JunctionNodeAutomation)sender).EncapsulatedObject, e.Type);
        }

        /// <summary>
        /// Road counterpart; the shape is cast to RoadShape, matching the road wrappers built for
        /// non-junction shapes.
        /// </summary>
        private void ChangeRoadTypeEventHandler(object sender, ChangeRoadSectionTypeEventArgs e)
        {
            ((RoadShape)this.encapsulatedObject).ChangeNodeType((INode)((RoadNodeAutomation)sender).EncapsulatedObject, e.Type);
        }

        /// <summary>
        /// Mirrors each change of the shape's node list onto the wrapper list so the two orders
        /// stay equal.
        /// </summary>
        private void EncapsulatedObjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New wrappers go in consecutively from NewStartingIndex; for example, two
                    // nodes added at 3 become wrappers at 3 and 4.
                    index = e.NewStartingIndex;
                    // Items are cast to Node in the loop, so the notification must carry Node
                    // instances.
                    foreach (Node item in e.NewItems)
                    {
                        if (this.encapsulatedObject.Type == RoadNetworkTypes.JunctionGraph)
                        {
                            JunctionNodeAutomation junctionNode = new JunctionNodeAutomation((JunctionNode)item);
                            junctionNode.ChangeType += ChangeJunctionTypeEventHandler;
                            this.nodes.Insert(index, junctionNode);
                        }
                        else
                        {
                            RoadNodeAutomation roadNode = new RoadNodeAutomation((RoadNode)item);
                            roadNode.ChangeType += ChangeRoadTypeEventHandler;
                            this.nodes.Insert(index, roadNode);
                        }
                        index++;
                    }
                    break;

                // Removed wrappers are invalidated and detached before they leave the list.
                case NotifyCollectionChangedAction.Remove:
                    // The index is never incremented, because each RemoveAt shifts later wrappers
                    // down; removing two items from 5 removes at 5 twice.
                    index = e.OldStartingIndex;
                    foreach (Node item in e.OldItems)
                    {
                        var oldNodeAutomation = this.nodes[index];
                        oldNodeAutomation.IsValid = false;
                        if (oldNodeAutomation is RoadNodeAutomation)
                        {
                            ((RoadNodeAutomation)oldNodeAutomation).ChangeType -= ChangeRoadTypeEventHandler;
                        }
                        else if (oldNodeAutomation is JunctionNodeAutomation)
                        {
                            ((JunctionNodeAutomation)oldNodeAutomation).ChangeType -= ChangeJunctionTypeEventHandler;
                        }
                        // Removal follows the invalidation so the wrapper at this index is still
                        // the one being dropped.
                        this.nodes.RemoveAt(index);
                    }
                    break;

                // A single-item move, shifting the wrappers between the two indices as the shape
                // did.
                case NotifyCollectionChangedAction.Move:
                    this.nodes.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                // The existing wrapper is kept and only its EncapsulatedObject is swapped, so
                // client references stay usable; only the first new item is used.
                case NotifyCollectionChangedAction.Replace:
                    if (this.encapsulatedObject.Type == RoadNetworkTypes.JunctionGraph)
                    {
                        this.nodes[e.OldStartingIndex].EncapsulatedObject = (JunctionNode)e.NewItems[0];
                    }
                    else
                    {
                        this.nodes[e.OldStartingIndex].EncapsulatedObject = (RoadNode)e.NewItems[0];
                    }
                    break;

                // Reset invalidates and detaches every wrapper and empties the list; no new
                // wrappers are built here.
                case NotifyCollectionChangedAction.Reset:
                    foreach (NodeBase item in this.nodes)
                    {
                        var oldNodeAutomation = item;
                        oldNodeAutomation.IsValid = false;
                        if (oldNodeAutomation is RoadNodeAutomation)
                        {
                            ((RoadNodeAutomation)oldNodeAutomation).ChangeType -= ChangeRoadTypeEventHandler;
                        }
                        else if (oldNodeAutomation is JunctionNodeAutomation)
                        {
                            ((JunctionNodeAutomation)oldNodeAutomation).ChangeType -= ChangeJunctionTypeEventHandler;
                        }
                    }
                    this.nodes.Clear();
                    break;
            }
        }

        #region Internal Interfaces

        /// <summary>
        /// Counts wrappers, which equals the node count while the two lists stay in step.
        /// </summary>
        public int Count
        {
            get { return this.nodes.Count; }
        }

        public object Item(int Index)
        {
            // Valid indices run from 0 to Count - 1; with 4 nodes, 4 throws.
            if ((Index < 0) || (Index >= this.nodes.Count))
            {
                throw new ArgumentOutOfRangeException();
            }
            return this.nodes[Index];
        }

        public IEnumerator GetEnumerator()
        {
            // Wraps the list's enumerator in a GenericEnumeratorWrapper before handing it out.
            return new GenericEnumeratorWrapper(this.nodes.GetEnumerator());
        }

        public object Add()
        {
            // The shape adds the node, and the Add notification inserts its wrapper before the
            // next line reads it.
            this.encapsulatedObject.AddNode();
            // Last() assumes the new node was appended at the end; on an empty list it throws
            // InvalidOperationException.
            return this.nodes.Last();
        }

        public bool Remove(object variable)
        {
            // An int is taken as a zero-based index; success means DeleteNode returned something
            // other than null.
            if (variable is int)
            {
                if (this.encapsulatedObject.DeleteNode((int)variable) != null)
                {
                    return true;
                }
                return false;
            }
            else if (variable is NodeBase)
            {
                // A wrapper is removed by its underlying node; the wrapper itself leaves the list
                // through the Remove notification.
                if (this.encapsulatedObject.DeleteNode((INode)((NodeBase)variable).EncapsulatedObject) != null)
                {
                    return true;
                }
                return false;
            }
            // Any other argument, including null, returns false without touching the shape.
            return false;
        }

        public object InsertAfter(int Index)
        {
            // Index must name an existing node; with 4 nodes, InsertAfter(3) inserts after the
            // last one.
            if ((Index < 0) || (Index >= this.nodes.Count))
            {
                throw new ArgumentOutOfRangeException();
            }

            // The shape returns the new node, and its Add notification has already created the
            // matching wrapper.
            INode insertedelement = this.encapsulatedObject.InsertAfter(Index);

            // The wrapper is found by comparing each one's EncapsulatedObject with the returned
            // node.
            foreach (NodeBase item in this.nodes)
            {
                if (item.EncapsulatedObject == insertedelement)
                {
                    return item;
                }
            }
            // Reached when no wrapper matches the returned node, for example when no Add
            // notification was raised for it.
            throw new ArgumentOutOfRangeException();
        }

        #endregion
    } // public class NodesAutomation
} // namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
