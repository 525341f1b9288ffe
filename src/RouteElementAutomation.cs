/*
 * Wraps one route section for automation clients through COM, so a route's elements can be read by
 * name, road, driving direction and path. Each explicit IMARouteElement member marshals itself
 * through the invoker when required. Otherwise it checks IsValid inside an AutomationFlag scope
 * and forwards to the public IRouteElementInternal member, throwing a COMException for a disabled
 * wrapper. The path wrapper is created once with the section and is invalidated together with this
 * object.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMARouteElement))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RouteElementAutomation : ValidElement, IMARouteElement, IRouteElementInternal
    {
        private const string errorTextInvalidObject = "Object is invalid.";

        /// <summary>
        /// Created in the constructor from the same section and returned by Path on every read;
        /// DisableElement marks it invalid along with this wrapper.
        /// </summary>
        private ActiveRouteElementPathAutomation activeRouteElementPathAutomation;

        #region IMARouteElement Explicit Members

        RouteDirectionTypeInternal IMARouteElement.Direction
        {
            get
            {
                // A marshalled call re-enters this getter through the invoker, so the validity
                // check and the read run only on the invoker's side.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<RouteDirectionTypeInternal> call = () => ((IMARouteElement)this).Direction;
                    return m_STAInvoker.Call<RouteDirectionTypeInternal>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementInternal)this).Direction;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        string IMARouteElement.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = () => ((IMARouteElement)this).Name;
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementInternal)this).Name;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        IMAActiveRouteElementPath IMARouteElement.Path
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAActiveRouteElementPath> call = () => ((IMARouteElement)this).Path;
                    return m_STAInvoker.Call<IMAActiveRouteElementPath>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The internal path object is cast back to the COM interface, so Path must
                        // hand out a type that also implements IMAActiveRouteElementPath.
                        return (IMAActiveRouteElementPath)((IRouteElementInternal)this).Path;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        string IMARouteElement.RoadName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = () => ((IMARouteElement)this).RoadName;
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementInternal)this).RoadName;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        /// <summary>
        /// A field initializer, so it is set before the constructor body runs, even though it is
        /// declared after the members that use it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        public RouteElementAutomation(RouteSection element)
        {
            if (element == null)
            {
                // Rejecting null here means the path wrapper built below always receives a
                // section.
                throw new ArgumentNullException("Route Element");
            }

            EncapsulatedObject = element;
            activeRouteElementPathAutomation = new ActiveRouteElementPathAutomation(element);
        }

        internal RouteSection EncapsulatedObject { get; private set; }

        /// <summary>
        /// Disables this object
        /// </summary>
        protected override void DisableElement()
        {
            // The path wrapper is invalidated before the section is dropped, so clients holding it
            // get the COMException rather than reaching a null section.
            activeRouteElementPathAutomation.IsValid = false;
            EncapsulatedObject = null;
        }

        #region IMARouteElement Members

        public RouteDirectionTypeInternal Direction
        {
            get
            {
                // Uses the section's driving direction without its trajectory. Right- and
                // left-hand traffic map one to one, and every other value maps to the combined
                // type.
                switch (EncapsulatedObject.DrivingDirectionOfRouteSectionWithoutTrajectory)
                {
                    case ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.DrivingDirectionTypes.RightHandTraffic:
                        return RouteDirectionTypeInternal.routeDirectionTypeRight;
                    case ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.DrivingDirectionTypes.LeftHandTraffic:
                        return RouteDirectionTypeInternal.routeDirectionTypeLeft;
                    default:
                        return RouteDirectionTypeInternal.routeDirectionTypeRightAndLeft;
                }
            }
        }

        public string RoadName
        {
            // RoadName and Name both read the owner of the section's end connection point, so the
            // two always return the same text.
            get { return EncapsulatedObject.EndConnectionPoint.Owner.Name; }
        }

        public string Name
        {
            get { return EncapsulatedObject.EndConnectionPoint.Owner.Name; }
        }

        public IActiveRouteElementPathInternal Path
        {
            get { return activeRouteElementPathAutomation; }
        }
        #endregion
    }
}
