/*
 * COM-visible batter scenery section: read-only S, Index and SceneryTypesInternal Type, settable
 * Length, Margin, Name and speed limit, and AddAlias returning bool.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABatterScenery
    {
        int Index { get; }
        double Length { get; set; }
        double Margin { get; set; }
        string Name { get; set; }
        double S { get; }
        double SpeedLimit { get; set; }
        SceneryTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
