/*
 * Batter junction scenery with a settable margin and a get-only junction scenery type.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionSceneryBatterInternal
    {
        double Margin { get; set; }
        JunctionSceneryTypes Type { get; }
    }
}
