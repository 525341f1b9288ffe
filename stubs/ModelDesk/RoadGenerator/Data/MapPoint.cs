// Stand-in for the host's older road data model: the start point of a surface map, which is also the key
// the map is stored under in its map handler (position and map type).
using System;

namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class MapPoint : Point
    {
        public MapPoint()
        {
        }

        /// <summary>
        /// A key at the origin for a map of the given type.
        /// </summary>
        public MapPoint(Type mapType)
        {
            MapType = mapType;
        }

        /// <summary>
        /// A key at the point's position for a map of the given type.
        /// </summary>
        public MapPoint(Point point, Type mapType)
            : this(mapType)
        {
            X = point.X;
            Y = point.Y;
        }

        public Type MapType { get; }

        /// <summary>
        /// Order of the points: by X (S along the road), then by Y (D).
        /// </summary>
        public int CompareTo(Point other)
        {
            int result = X.CompareTo(other.X);
            return result != 0 ? result : Y.CompareTo(other.Y);
        }
    }
}
