using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// event arguments for road section type change events
    /// </summary>
    public class ChangeRoadSectionTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Property: Section Type
        /// 
        /// Road Section Type
        /// </summary>
        public RoadSectionTypes Type { get; set; }
    }
}
