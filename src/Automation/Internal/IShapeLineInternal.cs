/*
 * Line shape offering read-only line properties and a settable z-order.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeLineInternal
    {
        ILinePropertyInternal Line { get; }
        ZOrderTypesInternal ZOrder { get; set; }
    }
}
