/*
 * Base for road surface collections; its only own logic removes a map wrapper from the underlying
 * road map handler.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data;

    /// <summary>
    /// Manages access to elements of the class ASAM::Surface or ASAM::HeightData.
    /// </summary>
    [ComVisible(false)]
    public abstract class RoadBaseSurfacesAutomation : BaseSurfacesAutomation<Data.Road.RoadMapPoint>
    {
        protected RoadBaseSurfacesAutomation(Data.Road.MapHandler<Data.Road.RoadMapPoint> handler) : base(handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("RoadMapHandler");
            }
        }

        /// <summary>
        /// Returns true only when the argument is a road map wrapper that is still valid and the
        /// handler's Remove returns a non-null entry. Null, other types and an already invalid
        /// wrapper all give false.
        /// </summary>
        public override bool Remove(object surface)
        {
            if (surface is BaseMapAutomation<Data.Road.RoadMapPoint>)
            {
                BaseMapAutomation<Data.Road.RoadMapPoint> map = (BaseMapAutomation<Data.Road.RoadMapPoint>)surface;
                if (!map.IsValid)
                {
                    // Already removed.
                    return false;
                }

                if (EncapsulatedObject.Remove(map.MapPoint) != null)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
