/*
 * COM-visible custom height map: read-only Length, Width, Table and reference point, settable Name
 * and Texture. Its HeightBasedSurfaceTypes Type makes Custom equal to mtBrakeImpact.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACustomHeightMap
    {
        double Length { get; }
        double Width { get; }
        IMATable Table { get; }
        HeightBasedSurfaceTypes Type { get; }
        HeightTextureTypeInternal Texture { get; set; }
        IMAReferencePoint ReferencePoint { get; }
        String Name { get; set; }
    }
}
