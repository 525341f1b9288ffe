/*
 * Describes the path that a single route section follows, exposed through COM as its length, name
 * and kind. The kind decides the name: a section whose path carries a trajectory is explicit and
 * reports the trajectory's name. Any other section reports the name of the road owning its start
 * connection point. The explicit members follow the same marshal, AutomationFlag and
 * validity-check pattern as the other wrappers and throw a COMException once disabled.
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
    /// <summary>
    /// This class extends the public interface for a single route element.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMARouteElementPath))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RouteElementPathAutomation : ValidElement, IMARouteElementPath, IRouteElementPathInternal
    {
        private const string errorTextInvalidObject = "Object is invalid.";

        #region IMARouteElementPath Explicit Members

        double IMARouteElementPath.Length
        {
            get
            {
                // A marshalled call re-enters this getter through the invoker, so the validity
                // check runs only on the invoker's side.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = () => ((IMARouteElementPath)this).Length;
                    return m_STAInvoker.Call<double>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementPathInternal)this).Length;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        string IMARouteElementPath.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = () => ((IMARouteElementPath)this).Name;
                    return m_STAInvoker.Call<string>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementPathInternal)this).Name;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }

        RouteElementPathTypesInternal IMARouteElementPath.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<RouteElementPathTypesInternal> call = () => ((IMARouteElementPath)this).Type;
                    return m_STAInvoker.Call<RouteElementPathTypesInternal>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRouteElementPathInternal)this).Type;
                    }
                    throw new COMException(errorTextInvalidObject);
                }
            }
        }
        #endregion

        /// <summary>
        /// Holds the section given to the constructor, which unlike the other wrappers does not
        /// check it for null; DisableElement clears it.
        /// </summary>
        internal RouteSection EncapsulatedObject { get; private set; }

        private STAInvoker m_STAInvoker = new STAInvoker();

        public RouteElementPathAutomation(RouteSection value)
        {
            EncapsulatedObject = value;
        }

        /// <summary>
        /// Disables this object
        /// </summary>
        protected override void DisableElement()
        {
            // With no child wrapper to invalidate, it clears its own IsValid flag and then drops
            // the section.
            IsValid = false;
            EncapsulatedObject = null;
        }

        #region IMARouteElementPath Members

        public string Name
        {
            get
            {
                // Name relies on Type, so the trajectory is only read after Type has found it
                // non-null.
                if (Type.Equals(RouteElementPathTypesInternal.pathTypeExplicit))
                    return EncapsulatedObject.Path.Trajectory.Name;
                else
                    return EncapsulatedObject.StartConnectionPoint.Owner.Name;
            }
        }

        public double Length
        {
            // The length is taken from the section whichever path type it has.
            get { return EncapsulatedObject.Length; }
        }

        public RouteElementPathTypesInternal Type
        {
            // A null Path and a Path without a trajectory both give the road type, because the
            // null-conditional yields null in either case; only a present trajectory gives the
            // explicit type.
            get { return (EncapsulatedObject.Path?.Trajectory != null) ? RouteElementPathTypesInternal.pathTypeExplicit : RouteElementPathTypesInternal.pathTypeRoad; }
        }
        #endregion
    }
}
