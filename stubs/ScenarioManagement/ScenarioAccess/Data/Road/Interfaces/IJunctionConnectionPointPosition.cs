// Stand-in for the host's road data model: the position of a junction's connection point relative to the junction's reference point.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IJunctionConnectionPointPosition
    {
        double X { get; set; }

        double Y { get; set; }

        double Z { get; set; }

        double AngleZ { get; set; }

        double HeightSlope { get; set; }

        double LateralSlope { get; set; }
    }
}
