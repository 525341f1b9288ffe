/*
 * Custom height map settings in which only Name and Texture can be set. Length, width, type,
 * reference point and table are read-only, and unlike its friction counterpart it has no alias
 * method.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadCustomHeightMap
    {
        double Length { get; }
        string Name { get; set; }
        IMARoadReferencePointBasic ReferencePoint { get; }
        IMATable Table { get; }
        HeightTextureTypeInternal Texture { get; set; }
        HeightBasedSurfaceTypes Type { get; }
        double Width { get; }
    }
}
