// Stand-in for the host's road data model: how the texture of a texture map is oriented.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum TextureMapOrientationTypes
    {
        AlignedWithRoad,
        NotAlignedWithRoad,
        Free,
        Orthogonal
    }
}
