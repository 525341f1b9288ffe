/*
 * Wraps a signal group for automation and keeps signalAutomation as a list of V2XSignalAutomation
 * wrappers in SignalList's order. The constructor builds one wrapper per existing signal and
 * subscribes to SignalList.CollectionChanged, whose handler inserts, invalidates and removes
 * wrappers as the data list changes. Each explicit IMAV2XSignals member re-runs itself through
 * m_STAInvoker when InvokeRequired is true. Otherwise it holds an AutomationFlag and calls the
 * matching public member if valid, or throws a COMException if not. DisableElement invalidates all
 * wrappers and detaches from the group.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using TrafficLightPhaseType = torneTec.ModelDesk.RoadGenerator.Automation.Internal.TrafficLightPhaseType;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAV2XSignals))]
    [ClassInterface(ClassInterfaceType.None)]
    public class V2XSignalsAutomation : ValidElement, IMAV2XSignals, IV2XSignalsInternal
    {
        public V2XSignalsAutomation(IV2XSignalGroup signalGroup)
        {
            this.encapsulatedObject = signalGroup;

            // Add and Insert read their results back from signalAutomation, so they depend on this
            // handler having updated it.
            encapsulatedObject.SignalList.CollectionChanged += EncapsulatedObjectCollectionChanged;

            this.signalAutomation = new ObservableCollection<V2XSignalAutomation>();
            foreach (IV2XSignal signal in this.encapsulatedObject.SignalList)
            {
                this.signalAutomation.Add(new V2XSignalAutomation(signal));
            }
        }

        private void EncapsulatedObjectCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove and Reset are handled here; any other action leaves
            // signalAutomation unchanged.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New wrappers go in at consecutive positions from NewStartingIndex. For
                    // example, two signals added at index 2 land at 2 and 3.
                    int index = e.NewStartingIndex;
                    foreach (IV2XSignal signal in e.NewItems)
                    {
                        this.signalAutomation.Insert(index, new V2XSignalAutomation(signal));
                        index++;
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    index = e.OldStartingIndex;
                    // A negative OldStartingIndex means the event gave no position, and then
                    // nothing is removed.
                    if (index >= 0)
                    {
                        // Each removed item sits at the same index once the previous one is gone,
                        // so index is not advanced. For example, removing two from index 1 takes
                        // position 1 twice.
                        foreach (IV2XSignal signal in e.OldItems)
                        {
                            V2XSignalAutomation signalAutomation = this.signalAutomation[index];
                            // The wrapper is marked invalid before it is dropped, so a reference
                            // still held elsewhere reports IsValid false.
                            signalAutomation.IsValid = false;

                            this.signalAutomation.RemoveAt(index);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Every wrapper is invalidated before the list is cleared, since after a reset
                    // the old positions no longer match SignalList.
                    foreach (V2XSignalAutomation signal in this.signalAutomation)
                    {
                        signal.IsValid = false;
                    }
                    this.signalAutomation.Clear();
                    break;
            }
        }

        /// <summary>
        /// Its InvokeRequired result decides whether an explicit member re-runs itself through Call
        /// or runs its body directly.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new();

        int IMAV2XSignals.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters this same explicit getter through m_STAInvoker.Call.
                    STAInvoker.STACallWrapper<int> mac = new(() => ((IMAV2XSignals)this).Count);
                    return m_STAInvoker.Call(mac);
                }
                else
                {
                    // The using declaration holds the flag until the getter returns or throws.
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        return ((IV2XSignalsInternal)this).Count;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        object IMAV2XSignals.Add(double Duration, TrafficLightPhaseType Phase)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Binds the explicit Add itself, so Duration and Phase are passed through Call and
                // the body runs again there.
                STAInvoker.STACallWrapper<object, double, TrafficLightPhaseType> mac = new(((IMAV2XSignals)this).Add);
                return m_STAInvoker.Call<object, double, TrafficLightPhaseType>(mac, Duration, Phase);
            }
            else
            {
                using var automationFlag = new AutomationFlag(true);
                if (IsValid)
                {
                    return ((IV2XSignalsInternal)this).Add(Duration, Phase);
                }
                throw new COMException("Object is invalid.");
            }
        }

        System.Collections.IEnumerator IMAV2XSignals.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> mac = new(((IMAV2XSignals)this).GetEnumerator);
                return m_STAInvoker.Call(mac);
            }
            else
            {
                using var automationFlag = new AutomationFlag(true);
                if (IsValid)
                {
                    return ((IV2XSignalsInternal)this).GetEnumerator();
                }
                throw new COMException("Object is invalid.");
            }
        }

        object IMAV2XSignals.Insert(int Index, double Duration, TrafficLightPhaseType Phase)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, int, double, TrafficLightPhaseType> mac = new(((IMAV2XSignals)this).Insert);
                return m_STAInvoker.Call<object, int, double, TrafficLightPhaseType>(mac, Index, Duration, Phase);
            }
            else
            {
                using var automationFlag = new AutomationFlag(true);
                if (IsValid)
                {
                    return ((IV2XSignalsInternal)this).Insert(Index, Duration, Phase);
                }
                throw new COMException("Object is invalid.");
            }
        }

        object IMAV2XSignals.Item(int Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<object, int> mac = new(((IMAV2XSignals)this).Item);
                return m_STAInvoker.Call(mac, Index);
            }
            else
            {
                using var automationFlag = new AutomationFlag(true);
                if (IsValid)
                {
                    return ((IV2XSignalsInternal)this).Item(Index);
                }
                throw new COMException("Object is invalid.");
            }
        }

        bool IMAV2XSignals.Remove(object Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> mac = new(((IMAV2XSignals)this).Remove);
                return m_STAInvoker.Call(mac, Value);
            }
            else
            {
                using var automationFlag = new AutomationFlag(true);
                if (IsValid)
                {
                    return ((IV2XSignalsInternal)this).Remove(Value);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Counts wrappers, not SignalList entries; the two match as long as the handler keeps them
        /// in step.
        /// </summary>
        public int Count
        {
            get
            {
                return this.signalAutomation.Count;
            }
        }

        public object Add(double duration = 120D, TrafficLightPhaseType phase = TrafficLightPhaseType.Green)
        {
            // Converts the automation phase to the data-layer enum by member name, using ToString
            // and Enum.TryParse.
            Enum.TryParse(phase.ToString(), out torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.TrafficLightPhaseType signalPhase);
            // A false result from AddSignal is reported as ArgumentOutOfRangeException.
            if (!this.encapsulatedObject.AddSignal(duration, signalPhase))
            {
                throw new ArgumentOutOfRangeException();
            }

            // Returns the last wrapper, which is the new signal's wrapper once the
            // CollectionChanged handler has appended it.
            return this.signalAutomation.Last();
        }

        public object Insert(int index, double duration = 120, TrafficLightPhaseType phase = TrafficLightPhaseType.Green)
        {
            Enum.TryParse(phase.ToString(), out torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.TrafficLightPhaseType signalPhase);
            if (!this.encapsulatedObject.InsertSignal(index, duration, signalPhase))
            {
                throw new ArgumentOutOfRangeException();
            }

            // As with Add, the wrapper at index is read back after the handler has inserted it
            // there.
            return this.signalAutomation[index];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return new Common.Types.Automation.GenericEnumeratorWrapper(this.signalAutomation.GetEnumerator());
        }

        public object Item(int index)
        {
            // Valid indexes run from 0 to Count - 1. For example, with 3 wrappers, index 3 throws.
            if (index < 0 || index >= this.signalAutomation.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            return this.signalAutomation[index];
        }

        public bool Remove(object value)
        {
            // An int is taken as a position in SignalList. The result is true only when that
            // position lies within the list and RemoveSignal reports success.
            if (value is int index)
            {
                bool result = this.encapsulatedObject.SignalList.Count > index && this.encapsulatedObject.RemoveSignal(index) && index >= 0;
                return result;
            }
            // A wrapper is removed only if its EncapsulatedObject is still in SignalList, compared
            // with ==. Its position in signalAutomation is then used as the data index, which
            // relies on both lists sharing order.
            if (value is V2XSignalAutomation signal && this.encapsulatedObject.SignalList.Any(x => x == signal.EncapsulatedObject) && this.encapsulatedObject.RemoveSignal(this.signalAutomation.IndexOf(signal)))
            {
                return true;
            }

            // Any other kind of value, or a wrapper no longer in the group, gives false.
            return false;
        }

        protected override void DisableElement()
        {
            // Wrappers are invalidated and the handler detached before the group reference is
            // cleared, so later changes to the group no longer reach this object.
            foreach (V2XSignalAutomation signal in this.signalAutomation)
            {
                signal.IsValid = false;
            }
            this.encapsulatedObject.SignalList.CollectionChanged -= this.EncapsulatedObjectCollectionChanged;
            this.encapsulatedObject = null;
        }

        /// <summary>
        /// Mirror of SignalList, position for position, kept up to date by
        /// EncapsulatedObjectCollectionChanged.
        /// </summary>
        private ObservableCollection<V2XSignalAutomation> signalAutomation;

        /// <summary>
        /// The wrapped group; null after DisableElement.
        /// </summary>
        private IV2XSignalGroup encapsulatedObject;
    }
}
