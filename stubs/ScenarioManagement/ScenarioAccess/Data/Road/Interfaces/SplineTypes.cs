// Stand-in for the host's road data model: when a spline segment's parameters are calculated.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum SplineTypes
    {
        DynamicDurringCalculation,
        StaticAfterCalculation
    }
}
