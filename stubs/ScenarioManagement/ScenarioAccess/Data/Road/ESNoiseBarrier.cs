// Stand-in for the host's road data model: the noise barrier of a highway section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESNoiseBarrier : ESInterval
    {
        public double Height { get; set; }

        public bool HasStartTerminal { get; set; }

        public bool HasEndTerminal { get; set; }

        public WallStyle Style { get; set; }
    }
}
