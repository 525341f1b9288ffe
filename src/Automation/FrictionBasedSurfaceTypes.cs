namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    public enum FrictionBasedSurfaceTypes
    {
        Custom,
        eCUSTOMFRICTIONMAP,
        CustomFriction,
        SurfaceCondition,
        Friction,
        TireModel,
        CustomFrictionMap,
        TireFrictionMap
    }
}
