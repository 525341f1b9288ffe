// Stand-in for the host's road data model: the default values and tolerances of the editor.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues
{
    public class DefaultValue
    {
        public static DefaultValue Instance { get; } = new DefaultValue();

        public GeneralSettings GeneralSettings { get; } = new GeneralSettings();
    }
}
