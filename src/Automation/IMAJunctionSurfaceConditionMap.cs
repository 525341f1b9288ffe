/*
 * COM-visible surface condition map in a junction: Length, Width, Name and TireParameter are
 * settable. Its FrictionBasedSurfaceTypes Type folds TireModel and TireFrictionMap into
 * SurfaceCondition.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionSurfaceConditionMap
    {
        double Length { get; set; }
        string Name { get; set; }
        IMAJunctionSurfaceReferencePoint ReferencePoint { get; }
        TireParameterTypesInternal TireParameter { get; set; }
        FrictionBasedSurfaceTypes Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
