/*
 * COM-visible surface condition map with settable length, width, name and tire parameter type; its
 * friction-based surface Type and ReferencePoint object are get-only, and unlike its neighbours it
 * has no AddAlias member.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASurfaceConditionMap
    {
        double Length { get; set; }
        TireParameterTypesInternal TireParameter { get; set; }
        FrictionBasedSurfaceTypes Type { get; }
        double Width { get; set; }
        IMAReferencePoint ReferencePoint { get; }
        string Name { get; set; }
    }
}
