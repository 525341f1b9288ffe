// Stand-in for the host's road data model: the layer list of a road or junction, its surface maps kept
// ordered by start point (X, then Y) and stored under their start point and map type.
using System.Linq;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class MapHandler<T> : ItemHandler<T, Map<T>> where T : MapPoint, new()
    {
        protected override T KeyOf(Map<T> item)
        {
            return item.StartPoint;
        }

        protected override int CompareKeys(T first, T second)
        {
            return first.ComparePosition(second);
        }

        /// <summary>
        /// A map's own start point names just that map; another point names a map at its position
        /// whose type is the point's map type (any type where the point names none).
        /// </summary>
        protected override bool IsKeyOf(Map<T> item, T key)
        {
            if (this.Any(map => ReferenceEquals(map.StartPoint, key)))
            {
                return ReferenceEquals(item.StartPoint, key);
            }
            return item.StartPoint.ComparePosition(key) == 0
                && (key.MapType == null || key.MapType == item.StartPoint.MapType);
        }

        /// <summary>
        /// The map keeps its own start point object and moves it to the key's position.
        /// </summary>
        protected override void Prepare(T key, Map<T> item)
        {
            item.StartPoint.MoveTo(key);
        }
    }
}
