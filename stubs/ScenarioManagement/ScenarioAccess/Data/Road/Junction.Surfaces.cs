// Stand-in for the host's road data model: the surface condition of a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Junction
    {
        public Surface SurfaceCondition { get; } = new Surface();
    }
}
