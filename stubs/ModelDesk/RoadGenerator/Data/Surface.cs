// Stand-in for the host's older road data model: the surface (friction and tire parameter) of a road.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class Surface
    {
        public double Friction { get; set; } = 1.0;

        public SurfaceConditionTypes TireParameter { get; set; } = SurfaceConditionTypes.Dry;
    }
}
