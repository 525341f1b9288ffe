/*
 * Defines a collection of lateral slope points that can be counted, enumerated, looked up by an
 * untyped key, inserted into at an S with a slope, removed from, thinned out, and written to or
 * read from a file path.
 */
using System.Collections;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ILateralSlopeProfileInternal
    {
        int Count { get; }
        bool ExportProfile(string FilePath);
        IEnumerator GetEnumerator();
        bool ImportProfile(string FilePath);
        ILateralSlopePointInternal Insert(double S, double Slope);
        ILateralSlopePointInternal Item(object Variable);
        /// <summary>
        /// A call without an argument uses a tolerance of 0.01.
        /// </summary>
        bool ReduceNumberOfPoints(double tolerance = 0.01);
        bool Remove(object Value);
    }
}
