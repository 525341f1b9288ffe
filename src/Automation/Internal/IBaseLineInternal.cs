/*
 * Line members shared by extending interfaces: settable initial offset, get-only type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IBaseLineInternal
    {
        double InitialOffset { get; set; }
        LineTypesInternal Type { get; }
    }
}
