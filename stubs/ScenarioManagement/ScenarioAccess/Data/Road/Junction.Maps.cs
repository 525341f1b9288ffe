// Stand-in for the host's road data model: the surface maps (layer list) of a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Junction
    {
        public MapHandler<JunctionMapPoint> Maps { get; } = new MapHandler<JunctionMapPoint>();
    }
}
