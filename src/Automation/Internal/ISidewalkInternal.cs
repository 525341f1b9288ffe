/*
 * Sidewalk with settable distance, width and texture, where None is one texture choice.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface ISidewalkInternal
    {
        double Distance { get; set; }
        SidewalkTextureTypeInternal Texture { get; set; }
        double Width { get; set; }
    }
}
