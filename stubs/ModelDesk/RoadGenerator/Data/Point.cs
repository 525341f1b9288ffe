// Stand-in for the host's older road data model: a 2D point (X along the road, Y across it).
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class Point
    {
        public double X { get; set; }

        public double Y { get; set; }
    }
}
