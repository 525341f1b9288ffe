/*
 * COM-visible, fully read-only description of a traffic object type: name, comment, geometry,
 * relative path, orientation, numeric type id and a dynamic flag.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATrafficObjectType
    {
        string Comment { get; }
        string Geometry { get; }
        bool IsDynamic { get; }
        string Name { get; }
        double Orientation { get; }
        string RelativePath { get; }
        int TypeId { get; }
    }
}
