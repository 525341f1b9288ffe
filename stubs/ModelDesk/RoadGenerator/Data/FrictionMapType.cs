// Stand-in for the host's older road data model: whether a friction map holds one constant friction or a table.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public enum FrictionMapType
    {
        ConstantFriction,
        FrictionTable
    }
}
