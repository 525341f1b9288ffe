using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for height table automations
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class HeightTableAutomation<T> : TableAutomation<T> where T : MapPoint, new()
    {
        #region ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="map"></param>
        protected HeightTableAutomation(HeightMap<T> map) : base(map)
        {
        }

        #endregion
    }
}
