// Stand-in for the host's road data model: the texture drawn on a friction map.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum FrictionMapTextureType
    {
        None,
        Asphalt,
        Grass,
        Ice
    }
}
