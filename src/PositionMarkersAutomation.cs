namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;

    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

#pragma warning disable 1591

    /// <summary>
    ///     access to the position markers
    /// </summary>
    [ComDefaultInterface(typeof(IMAPositionMarkers))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PositionMarkersAutomation : ValidElement, IMAPositionMarkers, IPositionMarkersInternal
    {
        /// <summary>
        /// automatically converts calls to the correct Thread
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Constructors

        /// <summary>
        /// Creates a <see cref="PositionMarkersAutomation"/>.
        /// </summary>
        /// <param name="element">
        /// The road NetworkDesk element that is encapsulated by this.
        /// </param>
        public PositionMarkersAutomation(RoadNetworkElement element)
        {
            // A null element is refused here because every later member reads the wrapped object
            // without checking it.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // The element must be stored before the subscription below, which reads its marker
            // collection.
            encapsulatedObject = element;

            (encapsulatedObject.ReadOnlyPositionMarkers as ReadOnlyObservableCollectionWithPublicEvents<IPositionMarker>).CollectionChangedEvent +=
                new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.EncapsulatedObjectCollectionChanged);

            // The wrapper list mirrors the element's markers one to one and in the same order, so
            // an index valid for one is valid for the other.
            markers = new System.Collections.ObjectModel.ObservableCollection<PositionMarkerBase>();
            
            // Existing markers are wrapped once up front; later changes arrive through the
            // collection-changed handler.
            foreach (IPositionMarker posMarker in encapsulatedObject.ReadOnlyPositionMarkers)
            {
                PositionMarker posMar = (PositionMarker)posMarker;
                PositionMarkerBase oPosMarker;

                // A junction holds junction markers and a road holds road markers, so the element
                // type decides which wrapper to build and which cast is valid.
                if (encapsulatedObject is torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Junction)
                {
                    oPosMarker = new JunctionPositionMarkerAutomation((JunctionPositionMarker)posMar);
                }
                else
                {
                    oPosMarker = new RoadPositionMarkerAutomation((RoadPositionMarker)posMar);
                }

                markers.Add(oPosMarker);
            }
        }

        #endregion

        /// <summary>
        /// Called by base before invalidation happens.
        /// Invalidates the children.
        /// </summary>
        protected override void DisableElement()
        {
            // Child wrappers are marked invalid first so scripts still holding a marker are
            // refused from then on.
            foreach (var position in markers)
            {
                position.IsValid = false;
            }

            (encapsulatedObject.ReadOnlyPositionMarkers as ReadOnlyObservableCollectionWithPublicEvents<IPositionMarker>).CollectionChangedEvent -=
                new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.EncapsulatedObjectCollectionChanged);
            // Dropping the element after unsubscribing means no further change event can reach
            // this wrapper.
            encapsulatedObject = null;
        }

        /// <summary>
        /// Keeps the wrapper list in step with the element's marker collection, invalidating every
        /// wrapper that leaves it.
        /// </summary>
        private void EncapsulatedObjectCollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // New markers are inserted at consecutive positions from the reported start
                    // index, so a batch of three starting at 2 lands at 2, 3 and 4.
                    int index = e.NewStartingIndex;
                    foreach (PositionMarker markerToAdd in e.NewItems)
                    {
                        if (encapsulatedObject is torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Junction)
                        {
                            this.markers.Insert(index,
                                new JunctionPositionMarkerAutomation((JunctionPositionMarker)markerToAdd));
                        }
                        else
                        {
                            this.markers.Insert(index,
                                new RoadPositionMarkerAutomation((RoadPositionMarker)markerToAdd));
                        }
                        index++;
                    }

                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // The index stays fixed because each RemoveAt shifts the next old item into
                    // the same slot.
                    index = e.OldStartingIndex;
                    foreach (PositionMarker markerToRemove in e.OldItems)
                    {
                        // A wrapper is invalidated before removal so a script holding it gets an
                        // error rather than stale data.
                        this.markers[index].IsValid = false;
                        this.markers.RemoveAt(index);
                    }

                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    // Only one position is moved, so a single-item move is assumed here.
                    this.markers.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // Only the first new item is used; the old wrapper at that slot is invalidated
                    // and replaced.
                    this.markers[e.OldStartingIndex].IsValid = false;
                    if (encapsulatedObject is torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Junction)
                    {
                       this.markers[e.OldStartingIndex] = new JunctionPositionMarkerAutomation((JunctionPositionMarker)e.NewItems[0]);
                    }
                    else
                    {
                        this.markers[e.OldStartingIndex] = new RoadPositionMarkerAutomation((RoadPositionMarker)e.NewItems[0]);
                    }

                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // On reset every wrapper is invalidated and the list emptied; the new content
                    // is not rewrapped here.
                    foreach (var pos in this.markers)
                    {
                        pos.IsValid = false;
                    }

                    this.markers.Clear();
                    break;

                default:
                    break;
            }
        }

        #region IPositionMarkers Member

        /// <summary>
        ///     Returns the Number of <see cref="PositionMarkerAutomation" />.
        /// </summary>
        public int Count
        {
            get { return this.markers.Count; }
        }
        #endregion


        #region IBaseCollection Member

        /// <summary>
        /// Returns the element at the provided index or key.
        /// </summary>
        /// <param name="variable">
        /// The mixed index or zero-based integral index of the element.
        /// </param>
        /// <returns>
        /// The element at the provided index or key, if it exists.
        /// </returns>
        public object Item(object variable)
        {
            // Scripting hosts may pass an index as an integer or as a double, so both are
            // accepted.
            if (variable is int)
            {
                int variableIndex = (int)variable;
                if(variableIndex < 0 || variableIndex >= this.markers.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return this.markers[variableIndex];
            }
            if (variable is double)
            {
                // A double index is truncated toward zero, so 1.9 selects index 1 and -0.5 becomes
                // 0.
                int variableIndex = (int)(double)variable;
                if (variableIndex < 0 || variableIndex >= this.markers.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return this.markers[variableIndex];
            }

            // Any other argument type, including a string key, is refused as out of range.
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Returns an object which implements the <see cref="System.Collections.IEnumerator"/> interface.
        /// </summary>
        /// <returns>
        /// An object which implements the <see cref="System.Collections.IEnumerator"/> interface.
        /// </returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new Common.Types.Automation.GenericEnumeratorWrapper(this.markers.GetEnumerator());
        }
        #endregion

        #region IPositionMarkersSet Member

        /// <summary>
        ///     Returns the element at the provided index or key.
        /// </summary>
        /// <param name="Variable">
        ///     The mixed index or zero-based integral index of the element.
        /// </param>
        /// <returns>
        ///     The element at the provided index or key, if it exists.
        /// </returns>
        object IMAPositionMarkers.Item(object Variable)
        {
            // Calls from another thread are marshalled to the owner's thread and re-enter this
            // same member there.
            if (m_STAInvoker.InvokeRequired)
            {
                return (Object)m_STAInvoker.Call(delegate () { return ((IMAPositionMarkers)this).Item(Variable); });
            }
            using (new AutomationFlag())
            {
                // Validity is checked on the owner's thread, after marshalling, so it reflects the
                // current state of the wrapper.
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }
                return Item(Variable);
            }
        }

        /// <summary>
        /// Returns the Number of <see cref="PositionMarkerAutomation"/>.
        /// </summary>
        int IMAPositionMarkers.Count
        {
            get 
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return (int)m_STAInvoker.Call(delegate () { return ((IMAPositionMarkers)this).Count; });
                }
                using (new AutomationFlag())
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Count;
                }
            }
        }

        /// <summary>
        /// Returns an object which implements the <see cref="System.Collections.IEnumerator"/> interface.
        /// </summary>
        /// <returns>
        /// An object which implements the <see cref="System.Collections.IEnumerator"/> interface.
        /// </returns>
        System.Collections.IEnumerator IMAPositionMarkers.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return (System.Collections.IEnumerator)m_STAInvoker.Call(delegate () { return ((IMAPositionMarkers)this).GetEnumerator(); });
            }
            using (new AutomationFlag())
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }
                return GetEnumerator();
            }
        }

        /// <summary>
        ///     Adds a <see cref="IMAPositionMarker" />
        /// </summary>
        object IMAPositionMarkers.Add()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return (Object)m_STAInvoker.Call(delegate () { return ((IMAPositionMarkers)this).Add(); });
            }
            using (new AutomationFlag())
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }
                return Add();
            }
        }

        /// <summary>
        ///     Removes an existing <see cref="IMAPositionMarker" />
        /// </summary>
        /// <param name="Variable">
        ///     A valid position marker automation or position marker index.
        /// </param>
        /// <returns>
        /// True if the position marker has been successfully deleted.
        /// </returns>
        bool IMAPositionMarkers.Remove(object Variable)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return (bool)m_STAInvoker.Call(delegate () { return ((IMAPositionMarkers)this).Remove(Variable); });
            }
            using (new AutomationFlag())
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }
                return Remove(Variable);
            }
        }

        #endregion

        #region IPositionMarkersInternal Member

        private readonly System.Collections.ObjectModel.ObservableCollection<PositionMarkerBase> markers;

        private RoadNetworkElement encapsulatedObject;

        /// <summary>
        ///     Adds a <see cref="IMAPositionMarker" />
        /// </summary>
        public object Add()
        {
            // Creating the marker raises the Add event, whose handler appends the new wrapper, so
            // the last entry is taken to be the one just created.
            encapsulatedObject.CreatePositionMarker();
            return this.markers.Last();
        }

        /// <summary>
        ///     Removes an existing <see cref="IMAPositionMarker" />
        /// </summary>
        /// <param name="variable">
        ///     A valid position marker automation or position marker index.
        /// </param>
        /// <returns>
        /// True if the position marker has been successfully deleted.
        /// </returns>
        public bool Remove(object variable)
        {
            int index;
            // An integer is passed straight through as a marker index.
            if (variable is int)
            {
                index = (int)variable;
                return this.encapsulatedObject.DeletePositionMarkerAt(index);
            }
            if (variable is PositionMarkerBase)
            {
                // A wrapper not in this list gives index -1, which is passed on to the element as
                // is.
                index = this.markers.IndexOf((PositionMarkerBase)variable);
                return this.encapsulatedObject.DeletePositionMarkerAt(index);
            }

            // Any other argument type deletes nothing and returns false.
            return false;
        }

        #endregion
    }
}
