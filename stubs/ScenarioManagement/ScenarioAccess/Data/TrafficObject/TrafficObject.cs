// Stand-in for the host's traffic object library: one traffic object type as the service lists it.
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject
{
    public partial class TrafficObject : ITrafficObject
    {
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// "Objects" + separator + the path relative to the Objects folder.
        /// </summary>
        public string Path { get; set; }

        public string DAEPath { get; set; }

        public double Orientation { get; set; }

        public int SimulationID { get; set; }

        public bool Dynamic { get; set; }
    }
}
