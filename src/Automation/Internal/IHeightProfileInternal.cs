/*
 * Height profile as an enumerable point collection: Insert takes S and a height and returns the
 * point, the profile can be exported to or imported from a file path, and ReduceNumberOfPoints
 * defaults its tolerance to 0.01.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IHeightProfileInternal
    {
        int Count { get; }
        bool ExportProfile(string FilePath);
        IEnumerator GetEnumerator();
        bool ImportProfile(string FilePath);
        IHeightPointInternal Insert(double S, double Height);
        IHeightPointInternal Item(object Variable);
        bool ReduceNumberOfPoints(double tolerance = 0.01);
        bool Remove(object Value);
    }
}
