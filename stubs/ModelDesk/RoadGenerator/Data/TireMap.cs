// Stand-in for the host's older road data model: a surface condition map, an area with its own tire parameter.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class TireMap : BaseMap
    {
        public override MapTypes Type
        {
            get { return MapTypes.TireMap; }
        }

        public double Length { get; set; } = 10.0;

        public double Width { get; set; } = 4.0;

        public SurfaceConditionTypes Tireparameter { get; set; } = SurfaceConditionTypes.Dry;
    }
}
