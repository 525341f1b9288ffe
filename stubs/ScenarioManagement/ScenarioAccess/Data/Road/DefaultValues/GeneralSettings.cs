// Stand-in for the host's road data model: general settings of the editor.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues
{
    public class GeneralSettings
    {
        /// <summary>
        /// Tolerance below which two doubles count as equal.
        /// </summary>
        public double MinimalDoubleValue { get; } = 1e-6;
    }
}
