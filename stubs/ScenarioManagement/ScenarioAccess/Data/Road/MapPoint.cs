// Stand-in for the host's road data model: the start point of a surface map, which is also the key the
// map is stored under in its road's or junction's layer list (position and map type).
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class MapPoint : Point
    {
        public MapPoint()
        {
        }

        /// <summary>
        /// A start point at the origin for a map of the given type.
        /// </summary>
        public MapPoint(Type mapType)
        {
            MapType = mapType;
        }

        /// <summary>
        /// The type of the map this point starts.
        /// </summary>
        public Type MapType { get; set; }

        /// <summary>
        /// Takes over the position of the other point.
        /// </summary>
        public virtual void MoveTo(MapPoint other)
        {
            X = other.X;
            Y = other.Y;
        }

        /// <summary>
        /// Order of start points: by X (S along the road), then by Y (D).
        /// </summary>
        public int ComparePosition(IPoint other)
        {
            int result = X.CompareTo(other.X);
            return result != 0 ? result : Y.CompareTo(other.Y);
        }
    }
}
