/*
 * Wraps a model list of user signals for COM automation. It keeps a parallel collection of
 * UserSignalAutomation wrappers, one for each signal and in the same order. The constructor
 * subscribes to the list's CollectionChanged event and then builds the wrappers. The handler
 * replays each add, remove, move, replace or reset onto the wrapper collection and marks discarded
 * wrappers invalid. Count, Item and GetEnumerator answer from the wrapper collection. The explicit
 * IMAUserSignals members route COM calls through the STA invoker and the validity check before
 * reaching them.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(Automation.IMAUserSignals))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class UserSignalsAutomation : ValidElement, Automation.IMAUserSignals, IUserSignalsInternal
    {
        private Common.Automation.STAInvoker m_STAInvoker = new Common.Automation.STAInvoker();
        private UserSignalList encapsulatedObject;
        /// <summary>
        /// This mirrors the model list: position i here wraps the signal at position i in the model
        /// list, and the change handler must keep that alignment.
        /// </summary>
        private ObservableCollection<UserSignalAutomation> userSignals;

        /// <summary>
        /// Initializes a new instance of the UserSignalsAutomation class.
        /// </summary>
        /// <param name="userSignalList">encapsulated user signal list</param>
        public UserSignalsAutomation(UserSignalList userSignalList)
        {
            if (userSignalList == null) throw new ArgumentNullException("UserSignalList");

            encapsulatedObject = userSignalList;
            // Once subscribed, every later change to the model list is replayed onto the mirror;
            // DisableElement removes this handler again.
            encapsulatedObject.CollectionChanged += new NotifyCollectionChangedEventHandler(UserSignals_CollectionChanged);

            userSignals = new ObservableCollection<UserSignalAutomation>();
            foreach (UserSignal us in userSignalList)
            {
                userSignals.Add(new UserSignalAutomation(us));
            }
        }
        protected override void DisableElement()
        {
            foreach (UserSignalAutomation child in userSignals)
            {
                child.IsValid = false;
            }
            // A new delegate with the same target and method compares equal to the one that was
            // added, so this line removes the subscription.
            encapsulatedObject.CollectionChanged -= new NotifyCollectionChangedEventHandler(UserSignals_CollectionChanged);
            encapsulatedObject = null;
        }

        void UserSignals_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Actions not handled below are ignored; putting default first does not change
                // which case matches.
                default:
                    break;
                case NotifyCollectionChangedAction.Add:
                    // New items are inserted at consecutive positions. For example, with
                    // NewStartingIndex 2 and two items, wrappers are inserted at 2 and then at 3.
                    int index = e.NewStartingIndex;
                    foreach (UserSignal cs in e.NewItems)
                    {
                        userSignals.Insert(index, new UserSignalAutomation(cs));
                        index++;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // With OldStartingIndex 1 and two items, the wrappers that were at positions 1
                    // and 2 are both removed at position 1.
                    index = e.OldStartingIndex;
                    foreach (UserSignal cs in e.OldItems)
                    {
                        // The wrapper is invalidated before it leaves the mirror, so a COM client
                        // still holding it gets COMException from its members.
                        userSignals[index].IsValid = false;
                        userSignals.RemoveAt(index);
                        // don't increment index here. Because this new item was removed. The next one is now at this index position.
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // This moves one wrapper, and the wrapper keeps its own model signal, so no
                    // new wrapper is created.
                    userSignals.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Only the first new item is used: the old wrapper at that position is
                    // invalidated and replaced by a wrapper for the new signal.
                    userSignals[e.OldStartingIndex].IsValid = false;
                    userSignals[e.OldStartingIndex] = new UserSignalAutomation((UserSignal)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // After a reset, every wrapper is invalidated and the mirror is left empty; it
                    // is not refilled from the model list here.
                    foreach (UserSignalAutomation child in userSignals)
                    {
                        child.IsValid = false;
                    }
                    userSignals.Clear();
                    break;
            }
        }

        #region IMAUserSignals Members

        int Automation.IMAUserSignals.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    Common.Automation.STAInvoker.STACallWrapper<int> d = () => { return ((Automation.IMAUserSignals)this).Count; };
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new Common.Automation.AutomationFlag(true))
                    {
                        if (IsValid == true)
                        {
                            // Count comes from the wrapper collection, which matches the model
                            // list only as long as the handler has replayed every change.
                            return ((Automation.Internal.IUserSignalsInternal)this).Count;
                        }
                        else
                        {
                            throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        #endregion

        #region IUserSignalsInternal Members

        /// <summary>
        /// Gets the enumerator for the user signals.
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator GetEnumerator()
        {
            // This enumerates the wrappers, not the model signals, wrapped in
            // GenericEnumeratorWrapper.
            return new Common.Types.Automation.GenericEnumeratorWrapper(userSignals.GetEnumerator());
        }

        /// <summary>
        /// Gets the specified UserSignal.
        /// </summary>
        /// <returns>UserSignal</returns>
        public IUserSignalInternal Item(int index)
        {
            // The bounds check is zero-based. With three signals, positions 0 to 2 are accepted,
            // and 3 or -1 throw ArgumentOutOfRangeException.
            if ((index < 0) || (index >= userSignals.Count))
            {
                throw new ArgumentOutOfRangeException();
            }
            else
            {
                return userSignals[index];
            }
        }
        public int Count
        {
            get { return userSignals.Count; }
        }

        #endregion

        #region IMAUserSignals Members


        System.Collections.IEnumerator Automation.IMAUserSignals.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // From another thread, the lambda re-issues this same call through the invoker,
                // which then runs the else branch.
                Common.Automation.STAInvoker.STACallWrapper<IEnumerator> d = () => { return ((Automation.IMAUserSignals)this).GetEnumerator(); };
                return m_STAInvoker.Call(d);
            }
            else
            {
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return ((Automation.Internal.IUserSignalsInternal)this).GetEnumerator();
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        Automation.IMAUserSignal Automation.IMAUserSignals.Item(int Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                Common.Automation.STAInvoker.STACallWrapper<Automation.IMAUserSignal, int> d = (p_Index1) => ((Automation.IMAUserSignals)this).Item(p_Index1);
                return m_STAInvoker.Call(d, Index);
            }
            else
            {
                using (new Common.Automation.AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        // The cast works because every element of the mirror is a
                        // UserSignalAutomation, which implements IMAUserSignal as well as
                        // IUserSignalInternal. An index outside the list surfaces as the
                        // ArgumentOutOfRangeException thrown by Item.
                        return (Automation.IMAUserSignal)((Automation.Internal.IUserSignalsInternal)this).Item(Index);
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        #endregion
    }
}
