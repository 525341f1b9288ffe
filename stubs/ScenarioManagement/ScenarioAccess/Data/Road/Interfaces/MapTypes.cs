// Stand-in for the host's road data model: the types of the surface maps in a layer list.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum MapTypes
    {
        FlatMap,
        HeightMap,
        HeightSineMap,
        TrapezoidHeightMap,
        FrictionMap,
        TireMap,
        TextureMap,
        // The junction code names the texture map type by this older name.
        Texture_ = TextureMap
    }
}
