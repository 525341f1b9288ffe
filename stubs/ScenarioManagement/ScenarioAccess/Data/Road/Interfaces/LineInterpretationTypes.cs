// Stand-in for the host's road data model: whether a line width lies inside the lane (band) or on its border (centered).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum LineInterpretationTypes
    {
        Band,
        Centered
    }
}
