/*
 * COM-visible height profile: points are inserted by S and height, read by an untyped key,
 * removed, thinned with ReduceNumberOfPoints(Tolerance), and imported or exported by file path,
 * with bool results.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAHeightProfile
    {
        int Count { get; }
        bool ExportProfile(string FilePath);
        IEnumerator GetEnumerator();
        bool ImportProfile(string FilePath);
        IMAHeightPoint Insert(double S, double Height);
        IMAHeightPoint Item(object Variable);
        bool ReduceNumberOfPoints(double Tolerance);
        bool Remove(object Value);
    }
}
