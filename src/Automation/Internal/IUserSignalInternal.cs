/*
 * User signal with a read-only index and a settable alias, comment and value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IUserSignalInternal
    {
        string Alias { get; set; }
        string Comment { get; set; }
        int Index { get; }
        double Value { get; set; }
    }
}
