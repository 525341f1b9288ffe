// Stand-in for the host's road data model: a path a route can take through a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface ITrajectory
    {
        string Name { get; }

        double Length { get; }

        IConnectionPoint StartConnectionPoint { get; }

        IConnectionPoint EndConnectionPoint { get; }
    }
}
