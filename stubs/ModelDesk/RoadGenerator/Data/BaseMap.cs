// Stand-in for the host's older road data model: the base of the surface maps, placed at its start point
// and covering Length along and Width across the road.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public abstract partial class BaseMap
    {
        public string Name { get; set; }

        /// <summary>
        /// The start point; inserting the map into a map handler moves it to the key's position.
        /// </summary>
        public MapPoint StartPoint { get; } = new MapPoint();

        /// <summary>
        /// The point the map's X grid starts from, its start point.
        /// </summary>
        public MapPoint StartPointForXGrid
        {
            get { return StartPoint; }
        }

        public abstract MapTypes Type { get; }

        /// <summary>
        /// Length along the road; a new table map's S vector spans it.
        /// </summary>
        public double Length { get; set; } = 10.0;

        /// <summary>
        /// Width across the road; a new table map's D vector spans it.
        /// </summary>
        public double Width { get; set; } = 4.0;
    }
}
