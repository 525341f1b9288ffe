// Stand-in for the host's road data model: the start point of a map on a road (X is S, Y is D).
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadMapPoint : MapPoint, IComparable<RoadMapPoint>
    {
        public RoadMapPoint()
        {
        }

        public RoadMapPoint(Type mapType)
            : base(mapType)
        {
        }

        public int CompareTo(RoadMapPoint other)
        {
            return ComparePosition(other);
        }
    }
}
