/*
 * Adds environment objects either at an S and D or next to the road at an S, offset and side,
 * returning untyped objects.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadEnvironmentObjectsInternal
    {
        object Add(double S, double D);
        object AddNextToRoad(double S, double Offset, EnvironmentObjectSideInternal Side);
    }
}
