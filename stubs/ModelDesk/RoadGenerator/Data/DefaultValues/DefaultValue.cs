// Stand-in for the host's older road data model: its default values, those of the road data model.
namespace torneTec.ModelDesk.RoadGenerator.Data.DefaultValues
{
    public static class DefaultValue
    {
        public static torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue Instance
        {
            get { return torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance; }
        }
    }
}
