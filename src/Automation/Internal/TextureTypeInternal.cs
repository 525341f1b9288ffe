/*
 * Textures a texture map can apply, covering wet, slush, snow, puddle and ice conditions as well
 * as dry concrete, stone, tile, gravel, riprap and parking lot surfaces.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum TextureTypeInternal
    {
        /// <summary>
        /// Values follow declaration order from zero, so inserting a member shifts every later
        /// value.
        /// </summary>
        Condition1DeepWetness,
        Condition2Slush,
        Condition11LightWetness,
        Condition12DeepPuddle,
        DryIce1,
        SkidResistantRiprap,
        Road,
        DryConcrete,
        DryConcreteRough,
        DryConcreteSmooth,
        Dry,
        GravelGravelstones,
        Wet,
        DryAblation,
        Condition2Snow,
        DryConcreteSlippery,
        DryStone,
        DryTile,
        DryStonestile,
        DryStoneParkinglot,
        DryConcreteParkinglot,
        DryMount
    }
}
