// Stand-in for the host's road data model: a country road section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESPredefinedCountryRoad : ESPredefined
    {
        public ESPredefinedCountryRoad() : base(EnvironmentSectionTypes.CountryRoad)
        {
        }
    }
}
