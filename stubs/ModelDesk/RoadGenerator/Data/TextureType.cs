// Stand-in for the host's older road data model: the textures of height and friction maps.
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public enum TextureType
    {
        Undefined,
        NoTexture,
        Concrete,
        Asphalt,
        Cobblestones,
        Dry,
        Wet,
        Icy
    }
}
