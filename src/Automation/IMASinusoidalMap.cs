/*
 * Sinusoidal height map with settable length, width, height, profile length, profile count,
 * distance and name. It has a read-only maximum profile count, type and reference point.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASinusoidalMap
    {
        double Length { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        double ProfileLength { get; set; }
        /// <summary>
        /// ProfileCount is settable while MaxProfileCount is getter-only, so the maximum cannot be
        /// raised through this interface.
        /// </summary>
        int ProfileCount { get; set; }
        double Distance { get; set; }
        int MaxProfileCount { get; }
        HeightBasedSurfaceTypes Type { get; }
        IMARoadReferencePointBasic ReferencePoint { get; }
        string Name { get; set; }
        bool AddAlias(string PropertyName);
    }
}
