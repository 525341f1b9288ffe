// Stand-in for the host's road data model: the height profile, lateral slope profile and surface condition of a road.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road
    {
        public HeightHandler Heights { get; } = new HeightHandler();

        public LateralSlopeHandler LateralSlopes { get; } = new LateralSlopeHandler();

        public Surface SurfaceCondition { get; } = new Surface();
    }
}
