// Stand-in for the host's road data model: a custom friction map, holding either one constant friction
// or a table of frictions over S and D.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class FrictionMap<T> : TableMap<T> where T : MapPoint, new()
    {
        private double friction = 1.0;

        /// <summary>
        /// A new friction map has the constant friction 1 and a table of 1s.
        /// </summary>
        public FrictionMap()
        {
            for (int column = 0; column < Map.Column; column++)
            {
                for (int row = 0; row < Map.Row; row++)
                {
                    Map[column, row] = friction;
                }
            }
        }

        public override MapTypes Type
        {
            get { return MapTypes.FrictionMap; }
        }

        /// <summary>
        /// The constant friction; it is the active source while the map type is ConstantFriction.
        /// </summary>
        public double Friction
        {
            get { return friction; }
            set { Set(ref friction, value); }
        }

        public FrictionMapType FrictionMapTableType { get; set; } = FrictionMapType.ConstantFriction;

        public FrictionMapTextureType FrictionMapTextureType { get; set; } = FrictionMapTextureType.None;
    }
}
