/*
 * Sidewalk textures, with None as the last and highest value.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum SidewalkTextureTypeInternal
    {
        Asphalt,
        Beton,
        Bricks,
        Cobblestones,
        Gavel,
        None
    }
}
