/*
 * Bridge junction scenery with settable height and margin and a get-only junction scenery type.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionSceneryBridgeInternal
    {
        double Height { get; set; }
        double Margin { get; set; }
        JunctionSceneryTypes Type { get; }
    }
}
