/*
 * Common scenery members: settable length, name and speed limit, with Index, S and Type get-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBaseSceneryInternal
    {
        int Index { get; }
        double Length { get; set; }
        string Name { get; set; }
        double S { get; }
        double SpeedLimit { get; set; }
        SceneryTypesInternal Type { get; }
    }
}
