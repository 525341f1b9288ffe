// Stand-in for the host's older road data model: a custom height map, a table of heights over S and D.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class HeightMap : TableMap
    {
        public override MapTypes Type
        {
            get { return MapTypes.mtCustom; }
        }
    }
}
