// Stand-in for the host's road data model: the guard rail of a highway section.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESGuardRail : ESInterval
    {
        public double Height { get; set; }

        /// <summary>
        /// The terminal at the rail's start; 0 for none.
        /// </summary>
        public double StartTerminal { get; set; }

        /// <summary>
        /// The terminal at the rail's end; 0 for none.
        /// </summary>
        public double EndTerminal { get; set; }
    }
}
