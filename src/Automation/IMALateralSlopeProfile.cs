/*
 * Collection contract for lateral slope points. Points are inserted from an S value and a slope,
 * read by an object key, thinned by a tolerance, and imported from or exported to a file path.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMALateralSlopeProfile
    {
        int Count { get; }
        bool ExportProfile(string FilePath);
        IEnumerator GetEnumerator();
        bool ImportProfile(string FilePath);
        IMALateralSlopePoint Insert(double S, double Slope);
        IMALateralSlopePoint Item(object Variable);
        bool ReduceNumberOfPoints(double Tolerance);
        bool Remove(object Value);
    }
}
