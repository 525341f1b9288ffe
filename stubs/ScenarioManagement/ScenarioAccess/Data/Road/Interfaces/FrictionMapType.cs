// Stand-in for the host's road data model: whether a friction map holds one constant friction or a table.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    /// <summary>
    /// The automation casts these values to CustomFrictionMapTypeInternal, so the order is that enum's.
    /// </summary>
    public enum FrictionMapType
    {
        ConstantFriction,
        Table
    }
}
