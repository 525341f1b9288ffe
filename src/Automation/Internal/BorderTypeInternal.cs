/*
 * Whether a junction border is an entry or an exit.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum BorderTypeInternal
    {
        Entry,
        Exit
    }
}
