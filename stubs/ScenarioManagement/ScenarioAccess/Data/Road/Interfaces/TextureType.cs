// Stand-in for the host's road data model: the textures of texture maps.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public enum TextureType
    {
        Condition_1_DeepWetness,
        Condition_2_Slush,
        Condition_1_1_LightWetness,
        Condition_1_2_DeepPuddle,
        DryIce1,
        Skid_resistant_riprap,
        Road,
        DryConcrete,
        DryConcreteRough,
        DryConcreteSmooth,
        Dry,
        Gravel_Gravelstones,
        Wet,
        Dry_Ablation,
        Condition_2_Snow,
        Dry_Concrete,
        Dry_Stone,
        Dry_Tile,
        Dry_Stonestile,
        Dry_Stone_parkinglot,
        Dry_Concrete_parkinglot,
        Dry_Mount
    }
}
