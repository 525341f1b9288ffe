// Stand-in for the host's road data model: a dashed line.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IDashLine : ISolidLine
    {
        bool CutEndLine { get; set; }

        double LineLength { get; set; }

        double GapLength { get; set; }
    }
}
