/*
 * Friction texture kinds; Dry is zero, and plain and e-prefixed names coexist.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum FrictionTextureTypeInternal
    {
        Dry,
        Ice,
        Wet,
        None,
        eASPHALT,
        eGRASS,
        eICE,
        eNONE
    }
}
