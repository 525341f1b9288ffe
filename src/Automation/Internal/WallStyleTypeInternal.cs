/*
 * Three wall style values, Left, Normal and Right, numbered zero to two in declared order.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum WallStyleTypeInternal
    {
        Left,
        Normal,
        Right
    }
}
