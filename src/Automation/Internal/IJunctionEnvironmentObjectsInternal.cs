/*
 * Junction object list whose Add takes an X and a Y.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionEnvironmentObjectsInternal
    {
        object Add(double X, double Y);
    }
}
