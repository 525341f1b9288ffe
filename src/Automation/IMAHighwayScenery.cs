/*
 * COM-visible highway scenery section: read-only S, Index and Type; settable Length, Name, speed
 * limit, embankment width and side selection; bridge, guard rail, noise barrier and reflector post
 * as sub-objects.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAHighwayScenery
    {
        IMABridgeItem Bridge { get; }
        double EmbankmentWidth { get; set; }
        IMAGuardRail GuardRail { get; }
        int Index { get; }
        double Length { get; set; }
        string Name { get; set; }
        IMANoiseBarrier NoiseBarrier { get; }
        IMAReflectorPost ReflectorPost { get; }
        double S { get; }
        ScenerySideSelectionTypesInternal SideSelection { get; set; }
        double SpeedLimit { get; set; }
        SceneryTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
