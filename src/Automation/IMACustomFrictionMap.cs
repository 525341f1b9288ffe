/*
 * COM-visible custom friction map on a road: Length, Width and map type are read-only, Name and
 * Texture settable. Type uses FrictionBasedSurfaceTypes, whose aliases share values, so Custom and
 * CustomFrictionMap compare equal.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMACustomFrictionMap
    {
        double Length { get; }
        double Width { get; }
        IMATable Table { get; }
        FrictionBasedSurfaceTypes Type { get; }
        FrictionTextureTypeInternal Texture { get; set; }
        CustomFrictionMapTypeInternal CustomMapType { get; }
        IMAReferencePoint ReferencePoint { get; }
        string Name { get; set; }
    }
}
