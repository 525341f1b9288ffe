// Stand-in for the host's road data model: a point of a road's lateral slope profile.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LateralSlope : ProfilePoint
    {
        public double Angle { get; set; }

        public double Gradient { get; set; }
    }
}
