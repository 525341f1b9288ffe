/*
 * COM-visible batter scenery of a junction: settable Margin, read-only JunctionSceneryTypes Type
 * and AddAlias.
 */
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionSceneryBatter
    {
        double Margin { get; set; }
        JunctionSceneryTypes Type { get; }
        bool AddAlias(string PropertyName);
    }
}
