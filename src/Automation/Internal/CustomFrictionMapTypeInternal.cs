/*
 * How a custom friction map is defined: constant friction or a table.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum CustomFrictionMapTypeInternal
    {
        ConstantFriction,
        Table
    }
}
