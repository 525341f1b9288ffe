// Stand-in for the host's older road data model: the surface maps of a road, kept ordered by start point
// and stored under their start point and map type.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class BaseMapHandler : ItemHandler<MapPoint, BaseMap>
    {
        protected override MapPoint KeyOf(BaseMap item)
        {
            return item.StartPoint;
        }

        protected override int CompareKeys(MapPoint first, MapPoint second)
        {
            return first.CompareTo(second);
        }

        /// <summary>
        /// A key names the map at its position whose type is the key's map type.
        /// </summary>
        protected override bool IsKeyOf(BaseMap item, MapPoint key)
        {
            return item.StartPoint.CompareTo(key) == 0 && item.GetType() == key.MapType;
        }

        /// <summary>
        /// The map keeps its own start point object and moves it to the key's position.
        /// </summary>
        protected override void Prepare(MapPoint key, BaseMap item)
        {
            item.StartPoint.X = key.X;
            item.StartPoint.Y = key.Y;
        }
    }
}
