using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// event argument class for scenery change events
    /// </summary>
    public class ChangeSceneryTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Property: Section Type
        /// 
        /// Environment Section Type
        /// </summary>
        public EnvironmentSectionTypes Type { get; set; }

        /// <summary>
        /// Property: Settlement Type
        /// 
        /// Environment Settlement Type
        /// </summary>
        public ESSettlementTypes SettlementType { get; set; }
    }
}
