/*
 * Four Z order values, Back through Front, numbered zero to three in declared order.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum ZOrderTypesInternal
    {
        Back,
        BackCenter,
        FrontCenter,
        Front
    }
}
