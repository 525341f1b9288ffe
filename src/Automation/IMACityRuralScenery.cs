/*
 * COM-visible rural city scenery: only a tree sub-object typed IMAForest and a read-only Type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACityRuralScenery
    {
        IMAForest Trees { get; }
        BuildingTypesInternal Type { get; }
    }
}
