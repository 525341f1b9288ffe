/*
 * COM-visible trapezoidal height-based surface map. Angle, distance, height, length, width,
 * profile count and profile length are writable, while HeightReached, MaxProfileCount, the
 * height-based surface Type and the basic road reference point are get-only. A settable Name and
 * AddAlias returning bool complete the contract.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATrapezoidalMap
    {
        double Angle { get; set; }
        double Distance { get; set; }
        double Height { get; set; }
        double HeightReached { get; }
        double Length { get; set; }
        int MaxProfileCount { get; }
        string Name { get; set; }
        int ProfileCount { get; set; }
        double ProfileLength { get; set; }
        IMARoadReferencePointBasic ReferencePoint { get; }
        HeightBasedSurfaceTypes Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
