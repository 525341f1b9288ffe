// Stand-in for the host's older road data model: a custom friction map, holding either one constant
// friction or a table of frictions over S and D.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public partial class FrictionMap : TableMap
    {
        public override MapTypes Type
        {
            get { return MapTypes.FrictionMap; }
        }

        public double Friction { get; set; } = 1.0;

        public FrictionMapType FrictionMapTableType { get; set; } = FrictionMapType.ConstantFriction;
    }
}
