// Stand-in for the host's road data model: the tree density of a forest.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum ForestDensityType
    {
        DenseForest,
        LightForest,
        NormalForest,
        NoForest
    }
}
