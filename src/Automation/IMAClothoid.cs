/*
 * COM-visible clothoid segment: Radius, Length and IsInfinite are settable, while its absolute
 * start and end vectors, S, Index, Type and IsConsistent are read-only; unlike the circular
 * segment it has no Angle.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAClothoid
    {
        IMAReadOnlyVector AbsoluteEndVector { get; }
        IMAReadOnlyVector AbsoluteStartVector { get; }
        int Index { get; }
        bool IsConsistent { get; }
        bool IsInfinite { get; set; }
        double Length { get; set; }
        string Name { get; set; }
        double Radius { get; set; }
        double S { get; }
        SegmentTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
    }
}
