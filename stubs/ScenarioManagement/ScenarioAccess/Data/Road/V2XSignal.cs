// Stand-in for the host's road data model: one signal (phase and duration) of a signal group.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class V2XSignal : Element, IV2XSignal
    {
        private double duration;
        private TrafficLightPhaseType phase;

        public V2XSignal(double duration, TrafficLightPhaseType phase)
        {
            this.duration = duration;
            this.phase = phase;
        }

        /// <summary>
        /// A duration that is not positive is not taken.
        /// </summary>
        public double Duration
        {
            get
            {
                return duration;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref duration, value);
                }
            }
        }

        public TrafficLightPhaseType Phase
        {
            get { return phase; }
            set { Set(ref phase, value); }
        }
    }
}
