using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// event arguments for road section type change events
    /// </summary>
    public class ChangeJunctionSectionTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Property: Section Type
        /// 
        /// Junction Section Type
        /// </summary>
        public JunctionSectionTypes Type { get; set; }
    }
}
