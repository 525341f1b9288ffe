// Stand-in for the host's road data model: the surface condition (friction and tire parameter) of a road or junction.
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Surface : PropertyReferenceContainer
    {
        public double Friction { get; set; } = 1.0;

        public SurfaceConditionTypes TireParameter { get; set; } = SurfaceConditionTypes.Dry;
    }
}
