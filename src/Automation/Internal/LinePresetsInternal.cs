namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    /// <summary>
    /// Each line type but BrokenSolidDouble is also a name of the preset that writes it, so the line
    /// property reads its preset back by the line type's name.
    /// </summary>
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
        LinePresetsInternalPlain,
        Solid = LinePresetsInternalSingleSolid,
        DoubleSolid = LinePresetsInternalSingleSolidDouble,
        SolidDouble = LinePresetsInternalSingleSolidDoubled,
        SolidBroken = LinePresetsInternalSingleSolidBroken,
        BrokenSolid = LinePresetsInternalSingleBroken,
        Dashed = LinePresetsInternalSingleDashed,
        DoubleDashed = LinePresetsInternalSingleDashedDouble,
        Plain = LinePresetsInternalPlain
    }
}
