/*
 * Surface condition map with settable length, name, tire parameter and width, a read-only surface
 * type and reference point, and an alias hook.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadSurfaceConditionMap
    {
        double Length { get; set; }
        string Name { get; set; }
        IMARoadReferencePointBasic ReferencePoint { get; }
        TireParameterTypesInternal TireParameter { get; set; }
        FrictionBasedSurfaceTypes Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
