// Stand-in for the host's older road data model: a surface condition map, an area with its own tire parameter.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class TireMap : BaseMap
    {
        public override MapTypes Type
        {
            get { return MapTypes.TireMap; }
        }

        public SurfaceConditionTypes Tireparameter { get; set; } = SurfaceConditionTypes.Dry;
    }
}
