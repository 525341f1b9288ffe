/*
 * Exposes the project's list of junctions to COM clients as a collection that can be counted,
 * enumerated, indexed, added to and removed from. It keeps a second list of JunctionAutomation
 * wrappers, one per junction at the same index, built in the constructor and kept in step by
 * handling the wrapped collection's CollectionChanged events. Removal acts only on the wrapped
 * collection and lets the event handler invalidate and drop the matching wrapper. Add, by
 * contrast, briefly unsubscribes from the event and appends the wrapper itself. The COM members
 * check the calling thread and validity before delegating to the public ones.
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
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Encapsulates an object in order to allow the user to perform actions on
    /// it as if the object is not encapsulated. All properties and methods will
    /// call the respective ones from the encapsulated object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctions))]
    [ComVisible(true)]
    public class JunctionsAutomation : ValidElement, IMAJunctions, IJunctionsInternal
    {
        /// <summary>
        /// The wrapped junction collection; it is set to null when the element is disabled.
        /// </summary>
        private ObservableCollectionWithUniqueItemNames<Junction> encapsulatedObject;

        /// <summary>
        /// Wrappers held at the same indices as their junctions in encapsulatedObject; both the
        /// event handler and Add depend on this alignment.
        /// </summary>
        private ObservableCollection<JunctionAutomation> junctions;

        private STAInvoker m_STAInvoker = new STAInvoker();

        public JunctionsAutomation(ObservableCollectionWithUniqueItemNames<Junction> junctions)
        {
            if (null == junctions)
            {
                throw new ArgumentNullException("Junctions");
            }

            this.encapsulatedObject = junctions;
            this.encapsulatedObject.CollectionChanged += Junctions_CollectionChanged;

            this.junctions = new ObservableCollection<JunctionAutomation>();
            // Wrappers are created in enumeration order, so index i here wraps the junction at
            // index i in the wrapped collection.
            foreach (Junction section in junctions)
            {
                this.junctions.Add(new JunctionAutomation(section));
            }
        }

        /// <summary>
        /// Since the ModelDesk Client supports multiple projects at the same time, the respective
        /// that are created and attached to a project, should be disabled once the project is closed.
        /// Disabling the element will prevent any actions from been performed on the encapsulated
        /// object.
        /// </summary>
        protected override void DisableElement()
        {
            // All junctions should be disabled too.
            foreach (JunctionAutomation item in junctions)
            {
                item.IsValid = false;
            }

            // Unsubscribing stops later changes to the project's collection from reaching this
            // disabled wrapper list.
            encapsulatedObject.CollectionChanged -= Junctions_CollectionChanged;
            encapsulatedObject = null;
        }

        private void Junctions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New wrappers are inserted starting at the event's index, so adding two
                    // junctions at index 2 places their wrappers at 2 and 3, matching the wrapped
                    // collection.
                    index = e.NewStartingIndex;
                    foreach (Junction item in e.NewItems)
                    {
                        junctions.Insert(index, new JunctionAutomation(item));
                        index++;
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Moves the wrapper between the same indices the junction moved between.
                    junctions.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        // The index stays fixed because each RemoveAt shifts the next wrapper into
                        // place: removing two items from index 2 invalidates and removes the
                        // wrapper at 2, then the one that moved there from 3.
                        index = e.OldStartingIndex;
                        foreach (Junction item in e.OldItems)
                        {
                            junctions[index].IsValid = false;
                            junctions.RemoveAt(index);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // The wrapper at the replaced position is invalidated, and a fresh one is
                    // built for the first new item.
                    junctions[e.OldStartingIndex].IsValid = false;
                    junctions[e.OldStartingIndex] = new JunctionAutomation((Junction)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // All wrappers are invalidated before the list is emptied, so none stays
                    // usable after a reset.
                    foreach (JunctionAutomation item in junctions)
                    {
                        item.IsValid = false;
                    }

                    junctions.Clear();
                    break;
                default:
                    break;
            }
        }

        #region Methods

        /// <inheritdoc/>
        public IJunctionInternal Add(int Connections)
        {
            // Fewer than two connections is rejected; for example, 1 or 0 throws before any
            // junction is created.
            if (Connections < 2)
            {
                throw new ArgumentOutOfRangeException("Connections", "At least a junction must have 2 connections.");
            }

            Junction newJunction = new Junction();

            if (2 == Connections)
            {
                // The default junctions have 3 connections.
                newJunction.DeleteConnectionPoint(newJunction.ConnectionPointsExtended[0] as JunctionConnectionPoint);
            }

            // Each loop pass adds one point to the default three: for 5 connections the loop runs
            // for i = 3 and i = 4, giving 5 points, while for 3 the loop does not run.
            if (Connections > 3)
            {
                for (int i = 3; i < Connections; i++)
                {
                    newJunction.CreateNewConnectionPoint();
                }
            }

            var automationObject = new JunctionAutomation(newJunction);

            if (null != newJunction && null != automationObject)
            {
                // The automation object should be created first, otherwise the
                // CollectionChanged event will get called before the automation
                // object is created, which will lead to a defect.
                encapsulatedObject.CollectionChanged -= Junctions_CollectionChanged;
                // While unsubscribed, the handler does not see this Add, so no second wrapper is
                // inserted for the new junction.
                encapsulatedObject.Add(newJunction);
                encapsulatedObject.CollectionChanged += Junctions_CollectionChanged;

                // Appending here keeps the lists aligned as long as the wrapped collection's Add
                // places the junction at the end.
                this.junctions.Add(automationObject);

                return automationObject;
            }

            return null;
        }

        /// <inheritdoc/>
        public int Count
        {
            // The wrapper count, which equals the junction count while the two lists stay aligned.
            get { return this.junctions.Count; }
        }

        /// <inheritdoc/>
        int IMAJunctions.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IMAJunctions)this).Count));
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((IJunctionsInternal)this).Count;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <inheritdoc/>
        IMAJunction IMAJunctions.Add(int Connections)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<IMAJunction, int>(new STAInvoker.STACallWrapper<IMAJunction, int>(value => ((IMAJunctions)this).Add(value)), Connections);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // The internal Add returns the new JunctionAutomation, which is cast to
                    // IMAJunction for the COM caller.
                    return (IMAJunction)((IJunctionsInternal)this).Add(Connections);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc/>
        IEnumerator IMAJunctions.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<IEnumerator>(new STAInvoker.STACallWrapper<IEnumerator>(() => ((IMAJunctions)this).GetEnumerator()));
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    return ((IJunctionsInternal)this).GetEnumerator();
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc/>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the wrappers rather than the raw junctions, passed through
            // GenericEnumeratorWrapper for the COM side.
            return new GenericEnumeratorWrapper(junctions.GetEnumerator());
        }

        /// <inheritdoc/>
        IMAJunction IMAJunctions.Item(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<IMAJunction, object>(new STAInvoker.STACallWrapper<IMAJunction, object>(variable => ((IMAJunctions)this).Item(variable)), Variable);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    return (IMAJunction)((IJunctionsInternal)this).Item(Variable);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc/>
        bool IMAJunctions.Remove(object Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, object>(new STAInvoker.STACallWrapper<bool, object>(value => ((IMAJunctions)this).Remove(value)), Value);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    return ((IJunctionsInternal)this).Remove(Value);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc/>
        public bool Remove(object Value)
        {
            JunctionAutomation junction = null;

            // A wrapper is used directly, a string selects the first wrapper whose Name equals it
            // exactly, and any other argument leaves junction null.
            if (Value is JunctionAutomation jct)
            {
                junction = jct;
            }
            else if (Value is string name)
            {
                foreach (var j in junctions)
                {
                    if (name.Equals(j.Name))
                    {
                        junction = j;
                        break;
                    }
                }
            }

            // Unknown names, other argument types and already invalidated wrappers return false
            // instead of throwing; otherwise removing the junction from the wrapped collection
            // raises the Remove event, whose handler invalidates and drops the wrapper.
            if (junction == null || (!junction.IsValid))
            {
                return false;
            }

            // We only remove the encapsulated object and the respective should
            // handle the others.
            return encapsulatedObject.Remove(junction.EncapsulatedObject);
        }

        /// <inheritdoc/>
        public IJunctionInternal Item(object variable)
        {
            // Integer indices are zero-based and bounds-checked against the wrapper list.
            if (variable is int intVariable)
            {
                if (intVariable < 0 || intVariable >= junctions.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return junctions[intVariable];
            }

            if (variable is double doubleVariable)
            {
                // COM clients may pass numbers as doubles; the cast truncates toward zero, so 1.9
                // selects index 1, and -0.5 becomes 0, which passes the check.
                int myInt = (int)doubleVariable;
                if (myInt < 0 || myInt >= junctions.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return junctions[myInt];
            }

            if (variable is string)
            {
                // Names are compared exactly with ==, and the first wrapper that matches is
                // returned.
                foreach (JunctionAutomation item in this.junctions)
                {
                    if (item.Name == (string)variable)
                    {
                        return item;
                    }
                }
            }

            // Reached for a name with no match and for any argument type other than int, double or
            // string.
            throw new ArgumentOutOfRangeException();
        }
        #endregion
    }
}
