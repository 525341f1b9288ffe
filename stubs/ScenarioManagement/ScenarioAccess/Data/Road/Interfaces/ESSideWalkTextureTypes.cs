// Stand-in for the host's road data model: the surface textures of a sidewalk.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum ESSideWalkTextureTypes
    {
        Asphalt,
        Beton,
        Brick,
        Cobblestones,
        Gravel,
        Undefined
    }
}
