// Stand-in for the host's road data model: the angle helper of circle based segments that shape objects use.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class CircleBasedSegment
    {
        /// <summary>
        /// Wraps an angle in degrees into (-180, 180].
        /// </summary>
        public static double RangeDegree(double degrees)
        {
            return Pose.NormalizeDegrees(degrees);
        }
    }
}
