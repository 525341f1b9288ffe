/*
 * Presents a LaneSectionHandler's lane sections to COM automation clients as a collection of
 * LaneSectionAutomation wrappers, held in a parallel ObservableCollection. The handler's
 * CollectionChanged event is the only path that changes that wrapper list. Add, InsertAfter and
 * Remove therefore change the handler first, then read the wrapper that the event handler has just
 * created. Each explicit IMALaneSections member re-dispatches itself through STAInvoker when
 * called off the right thread, then checks IsValid and forwards to the matching public
 * ILaneSectionsInternal member. DisableElement invalidates every wrapper and unsubscribes from the
 * handler.
 */
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Interfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// object through IMALaneSections as its default interface.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMALaneSections))]
    [ClassInterface(ClassInterfaceType.None)]
    public class LaneSectionsAutomation : ValidElement, IMALaneSections, ILaneSectionsInternal
    {

        /// <summary>
        /// Decides whether a call must be marshalled to another thread; every explicit
        /// IMALaneSections member consults it first.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();  
        /// <summary>
        /// Holds one wrapper per handler section that has a Next section, in handler order;
        /// sections whose Next is null get no wrapper, so this list can be shorter than the
        /// handler.
        /// </summary>
        ObservableCollection<LaneSectionAutomation> laneSections;
        /// <summary>
        /// Kept so wrappers created later by the event handler get the current interpretation; the
        /// LineInterpretation setter updates it.
        /// </summary>
        Interfaces.LineInterpretationTypes lineInterpretation;
        LaneSectionHandler encapsulatedObject;

        #region Public Members

        /// <summary>
        /// Throws ArgumentNullException on a null handler. The event is subscribed before the
        /// initial wrappers are built, and sections without a Next are skipped exactly as the Add
        /// event does.
        /// </summary>
        public LaneSectionsAutomation(LaneSectionHandler laneSections, Interfaces.LineInterpretationTypes lineInterpretation)
        {
            if (laneSections == null)
            {
                throw new ArgumentNullException("laneSections");
            }
            encapsulatedObject = laneSections;
            encapsulatedObject.CollectionChanged += LaneSections_CollectionChanged;
            this.lineInterpretation = lineInterpretation;
            this.laneSections = new ObservableCollection<LaneSectionAutomation>();
            foreach (LaneSection ls in laneSections)
            {
                if (ls.Next != null)
                {
                    this.laneSections.Add(new LaneSectionAutomation(ls, lineInterpretation));
                }
            }
        }
        #endregion

        #region ElementStateBase Members
        /// <summary>
        /// Children are invalidated before the subscription is dropped, so no wrapper stays valid
        /// after its owner is disabled; clearing the reference stops further changes from reaching
        /// the handler.
        /// </summary>
        protected override void DisableElement()
        {
            foreach (LaneSectionAutomation laneSection in laneSections)
            {
                laneSection.IsValid = false;
            }
            encapsulatedObject.CollectionChanged -= LaneSections_CollectionChanged;
            encapsulatedObject = null;

        }
        #endregion

        #region Private METHODS
        /// <summary>
        /// Translates each handler change into the same change on the wrapper list, invalidating
        /// every wrapper it drops so COM clients holding one get "Object is invalid." afterwards.
        /// </summary>
        private void LaneSections_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // The index advances only for items that actually get a wrapper. Example:
                    // adding three sections at index 2, where only the first and third have a
                    // Next, inserts wrappers at 2 and 3.
                    int i = e.NewStartingIndex;
                    foreach (LaneSection ls in e.NewItems)
                    {
                        if (ls.Next != null)
                        {
                            laneSections.Insert(i, new LaneSectionAutomation(ls, lineInterpretation));
                            ++i;
                        }
                    }
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // The index is not incremented: each RemoveAt shifts later wrappers down, so
                    // consecutive removed items are always found at the same position; the Count
                    // check skips items that have no wrapper there.
                    i = e.OldStartingIndex;
                    foreach (LaneSection ls in e.OldItems)
                    {
                        if (i < laneSections.Count)
                        {
                            laneSections[i].IsValid = false;
                            laneSections.RemoveAt(i);
                        }
                    }
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    // Only a single-position move is mirrored, from OldStartingIndex to
                    // NewStartingIndex.
                    laneSections.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    // Only the first new item is used, and the old wrapper is invalidated before
                    // its slot is overwritten.
                    laneSections[e.OldStartingIndex].IsValid = false;
                    laneSections[e.OldStartingIndex] = new LaneSectionAutomation((LaneSection)e.NewItems[0], lineInterpretation);
                    break;

                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    foreach (LaneSectionAutomation laneSection in laneSections)
                    {
                        laneSection.IsValid = false;
                    }
                    laneSections.Clear();
                    break;
            }
        }
        #endregion
        #region IMALaneSections Implementation

        int IMALaneSections.Count
        {

            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate binds by name to this explicit interface getter, so the invoker
                    // re-enters this same property on the target thread, where InvokeRequired is
                    // false and the else branch runs.
                    STAInvoker.STACallWrapper<int> call = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>),
                    this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneSections.get_Count"); return
                    m_STAInvoker.Call(call);
                }
                else
                {
                    // The using block disposes the flag even when the invalid-object COMException
                    // below is thrown.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ILaneSectionsInternal)this).Count;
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
        /// Same marshal, flag and validity pattern as Count; the returned wrapper is cast from
        /// ILaneSectionInternal to its COM interface.
        /// </summary>
        IMALaneSection IMALaneSections.Add()
        {

            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMALaneSection> call = (STAInvoker.STACallWrapper<IMALaneSection>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMALaneSection>),
                this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneSections.Add"); return
                m_STAInvoker.Call(call);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMALaneSection)((ILaneSectionsInternal)this).Add();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        /// <summary>
        /// Enumerates the wrapper list, not the handler's raw sections.
        /// </summary>
        IEnumerator IMALaneSections.GetEnumerator()
        {

            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> call = (STAInvoker.STACallWrapper<System.Collections.IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<System.Collections.IEnumerator>),
                this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneSections.GetEnumerator"); return
                m_STAInvoker.Call(call);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ILaneSectionsInternal)this).GetEnumerator();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        /// <summary>
        /// Index refers to the wrapper list; range errors surface from the internal InsertAfter as
        /// ArgumentOutOfRangeException.
        /// </summary>
        IMALaneSection IMALaneSections.InsertAfter(int Index)
        {

            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMALaneSection, int> call = (STAInvoker.STACallWrapper<IMALaneSection, int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMALaneSection, int>),
                this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneSections.InsertAfter"); return
                m_STAInvoker.Call(call, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMALaneSection)((ILaneSectionsInternal)this).InsertAfter(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        IMALaneSection IMALaneSections.Item(int Index)
        {

            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IMALaneSection, int> call = (STAInvoker.STACallWrapper<IMALaneSection, int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IMALaneSection, int>),
                this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneSections.Item"); return
                m_STAInvoker.Call(call, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMALaneSection)((ILaneSectionsInternal)this).Item(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        /// <summary>
        /// The result comes from whether the handler returned a removed section, not from the
        /// wrapper list.
        /// </summary>
        bool IMALaneSections.Remove(int Index)
        {

            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, int> call = (STAInvoker.STACallWrapper<bool, int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, int>),
                this, "torneTec.ModelDesk.RoadGenerator.Automation.IMALaneSections.Remove"); return
                m_STAInvoker.Call(call, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ILaneSectionsInternal)this).Remove(Index);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion
        #region ILaneSectionsInternal Implementation
        public int Count
        {
            get
            {
                return laneSections.Count;
            }
        }
        public IEnumerator GetEnumerator()
        {
            return new GenericEnumeratorWrapper(laneSections.GetEnumerator());
        }
        /// <summary>
        /// Bounds are checked against the wrapper count, so a valid index is 0 to Count - 1.
        /// </summary>
        public ILaneSectionInternal Item(int index)
        {
            if (index < 0 || index >= laneSections.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            return laneSections[index];
        }
        /// <summary>
        /// The name uses the handler's count before adding, so with three sections the new one is
        /// "Lane Section 3". The handler's Add raises CollectionChanged, which appends the wrapper;
        /// the identity check then confirms the last wrapper belongs to this section. If no
        /// matching wrapper appeared, ArgumentOutOfRangeException is thrown.
        /// </summary>
        public ILaneSectionInternal Add()
        {
            int index = encapsulatedObject.Count;
            LaneSection laneSection = new LaneSection() { Name = "Lane Section " + index };
            encapsulatedObject.Add(laneSection);
            if (laneSection == laneSections.Last().EncapsulatedObject)
            {
                return laneSections.Last();
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

        }
        public bool Remove(int Index)
        {
            // Forwards the index unchanged to the handler; any wrapper removal happens in the
            // Remove branch of the event handler.
            return encapsulatedObject.Remove(Index) != null;
        }
        public ILaneSectionInternal InsertAfter(int Index)
        {
            // Index must name an existing wrapper. Example: Index 1 inserts at handler position 2
            // with the name "Lane Section 2".
            if (Index >= Count || Index < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            LaneSection newLaneSection = new LaneSection() { Name = "Lane Section " + (Index + 1) };
            encapsulatedObject.Insert(Index + 1, newLaneSection);
            // The wrapper's position is not assumed; the list is searched by identity for the
            // wrapper the Add event created for the new section.
            foreach (LaneSectionAutomation ls in laneSections)
            {
                if (newLaneSection == ls.EncapsulatedObject)
                {
                    return ls;
                }
            }
            throw new ArgumentOutOfRangeException("Could not insert lane section.");
        }
        /// <summary>
        /// Write-only: stores the value for wrappers created later and pushes it to every existing
        /// wrapper.
        /// </summary>
        public Interfaces.LineInterpretationTypes LineInterpretation
        {
            set
            {
                this.lineInterpretation = value;
                foreach (LaneSectionAutomation sections in laneSections)
                {
                    sections.LineInterpretation = value;
                }
            }
        }
        #endregion
    }
}
