// Stand-in for the host's road data model: a texture map, an area drawn with a texture.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class TextureMap<T> : Map<T> where T : MapPoint, new()
    {
        public override MapTypes Type
        {
            get { return MapTypes.TextureMap; }
        }

        public TextureMapOrientationTypes Orientation { get; set; } = TextureMapOrientationTypes.AlignedWithRoad;

        public TextureType Texture { get; set; } = TextureType.Road;
    }
}
