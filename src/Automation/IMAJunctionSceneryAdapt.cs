/*
 * COM-visible junction scenery whose only member is a read-only JunctionSceneryTypes Type.
 */
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionSceneryAdapt
    {
        JunctionSceneryTypes Type { get; }
    }
}
