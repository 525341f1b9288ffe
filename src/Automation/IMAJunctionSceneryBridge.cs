/*
 * COM-visible junction bridge scenery: settable Height and Margin, a read-only
 * JunctionSceneryTypes Type, plus AddAlias.
 */
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionSceneryBridge
    {
        double Height { get; set; }
        double Margin { get; set; }
        JunctionSceneryTypes Type { get; }
        bool AddAlias(string PropertyName);
    }
}
