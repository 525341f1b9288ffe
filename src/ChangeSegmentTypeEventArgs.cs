using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// event argument class for segment change events
    /// </summary>
    public class ChangeSegmentTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Property: Segment Type
        /// 
        /// Segment Type
        /// </summary>
        public SegmentTypes Type { get; set; }
    }
}
