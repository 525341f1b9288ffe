using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class for junction surface automations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class JunctionBaseSurfacesAutomation : BaseSurfacesAutomation<JunctionMapPoint>
    {
        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="handler"></param>
        public JunctionBaseSurfacesAutomation(MapHandler<JunctionMapPoint> handler) : base(handler)
        {
            // This check never runs for null, because the base constructor has already thrown
            // ArgumentNullException for the same argument.
            if (handler == null)
            {
                throw new ArgumentNullException("RoadMapHandler");
            }
        }

        #endregion

        #region ICustomFrictionMapCollection implementation

        /// <summary>
        /// remove a item from the collection
        /// </summary>
        /// <param name = "surface">item to remove</param>
        /// <returns>true when ok else false</returns>
        public override bool Remove(object surface)
        {
            if (surface is BaseMapAutomation<JunctionMapPoint>)
            {
                BaseMapAutomation<JunctionMapPoint> layer = (BaseMapAutomation<JunctionMapPoint>)surface;

                // An invalidated wrapper is refused so a stale script reference cannot remove a
                // map it no longer owns.
                if (!layer.IsValid)
                {
                    return false;
                }

                // A null result from the handler means the map point was not in the collection;
                // the wrapper list is not touched here and is expected to follow the
                // CollectionChanged event.
                if (this.EncapsulatedObject.Remove(layer.MapPoint) == null)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion
    }
}
