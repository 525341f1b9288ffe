/*
 * One spline segment with a settable definition type and name. Its index, consistency, length, S,
 * segment type, parameters and start and end vectors are read-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASpline
    {
        IMAVector AbsoluteEndVector { get; }
        /// <summary>
        /// The absolute start vector uses the read-only vector type, while both end vectors are
        /// IMAVector.
        /// </summary>
        IMAReadOnlyVector AbsoluteStartVector { get; }
        SplineDefinitionTypesInternal DefintionType { get; set; }
        int Index { get; }
        bool IsConsistent { get; }
        double Length { get; }
        string Name { get; set; }
        IMASplineParameters Parameters { get; }
        IMAVector RelativeEndVector { get; }
        double S { get; }
        SegmentTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
