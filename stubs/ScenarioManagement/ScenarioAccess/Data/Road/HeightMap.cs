// Stand-in for the host's road data model: a custom height map, a table of heights over S and D.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class HeightMap<T> : TableMap<T> where T : MapPoint, new()
    {
        public override MapTypes Type
        {
            get { return MapTypes.HeightMap; }
        }
    }
}
