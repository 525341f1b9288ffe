// Stand-in for the host's road data model: the position of a road's connection point.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadConnectionPointPosition : Position
    {
        private int location;

        /// <summary>
        /// 0 where the point is the road's own start or end; other values tie it to a reference.
        /// </summary>
        public int Location
        {
            get { return location; }
            set { Set(ref location, value); }
        }
    }
}
