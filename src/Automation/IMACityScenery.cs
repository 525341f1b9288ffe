/*
 * COM-visible city scenery section: read-only S, Index and Type; settable Length, Name, speed
 * limit, embankment width and side selection; street lights and an IMABuildingType chooser as
 * sub-objects.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACityScenery
    {
        IMABuildingType BuildingType { get; }
        double EmbankmentWidth { get; set; }
        int Index { get; }
        double Length { get; set; }
        string Name { get; set; }
        double S { get; }
        ScenerySideSelectionTypesInternal SideSelection { get; set; }
        double SpeedLimit { get; set; }
        IMAStreetLights StreetLights { get; }
        SceneryTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
