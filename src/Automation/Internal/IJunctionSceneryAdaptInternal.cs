/*
 * Adapt junction scenery, exposing only its get-only junction scenery type.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IJunctionSceneryAdaptInternal
    {
        JunctionSceneryTypes Type { get; }
    }
}
