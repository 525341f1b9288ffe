/*
 * COM-visible alley scenery section: S and Index are read-only, while Length, Name, speed limit,
 * embankment width and side selection are settable; bridge, reflector post and tree line come as
 * sub-objects.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAAlleyScenery
    {
        IMABridgeItem Bridge { get; }
        double EmbankmentWidth { get; set; }
        int Index { get; }
        double Length { get; set; }
        string Name { get; set; }
        IMAReflectorPost ReflectorPost { get; }
        double S { get; }
        ScenerySideSelectionTypesInternal SideSelection { get; set; }
        double SpeedLimit { get; set; }
        IMATreeLine TreeLine { get; }
        SceneryTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
