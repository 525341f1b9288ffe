/*
 * Presets a line property can take, from single solid, broken and dashed lines and their doubled
 * forms to plain. The members take default values in declaration order, so the first preset is
 * zero and inserting one shifts all later values.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public enum LinePresetsInternal
    {
        LinePresetsInternalSingleBrokenDouble,
        LinePresetsInternalSingleSolid,
        LinePresetsInternalSingleSolidDouble,
        LinePresetsInternalSingleSolidDoubled,
        LinePresetsInternalSingleSolidBroken,
        LinePresetsInternalSingleBroken,
        LinePresetsInternalSingleDashed,
        LinePresetsInternalSingleDashedDouble,
        LinePresetsInternalPlain
    }
}
