/*
 * COM-visible texture map in a junction: Length, Width, Name, Texture and Orientation are
 * settable, Type is a read-only TextureBasedSurfaceTypesInternal, and placement comes from a
 * junction surface reference point.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionTextureMap
    {
        double Length { get; set; }
        string Name { get; set; }
        TextureMapOrientationTypesInternal Orientation { get; set; }
        IMAJunctionSurfaceReferencePoint ReferencePoint { get; }
        TextureTypeInternal Texture { get; set; }
        TextureBasedSurfaceTypesInternal Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
