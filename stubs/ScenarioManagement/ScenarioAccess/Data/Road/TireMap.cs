// Stand-in for the host's road data model: a surface condition map, an area with its own tire parameter.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class TireMap<T> : Map<T> where T : MapPoint, new()
    {
        public override MapTypes Type
        {
            get { return MapTypes.TireMap; }
        }

        public SurfaceConditionTypes Tireparameter { get; set; } = SurfaceConditionTypes.Normal;
    }
}
