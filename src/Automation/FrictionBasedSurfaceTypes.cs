namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    /// <summary>
    /// The road and junction lists and the maps name each kind of map differently; the names of one
    /// kind (custom friction, surface condition) are one value.
    /// </summary>
    public enum FrictionBasedSurfaceTypes
    {
        Custom,
        eCUSTOMFRICTIONMAP = Custom,
        CustomFriction = Custom,
        SurfaceCondition,
        Friction = Custom,
        TireModel = SurfaceCondition,
        CustomFrictionMap = Custom,
        TireFrictionMap = SurfaceCondition
    }
}
