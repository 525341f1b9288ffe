/*
 * Common segment members; start vector, Index, S, Type and consistency flag are get-only, leaving
 * only Name writable.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBaseSegmentInternal
    {
        IReadOnlyVectorInternal AbsoluteStartVector { get; }
        int Index { get; }
        bool IsConsistent { get; }
        string Name { get; set; }
        double S { get; }
        SegmentTypesInternal Type { get; }
    }
}
