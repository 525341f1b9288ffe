/*
 * Exposes a road sinusoidal height map to COM clients through IMASinusoidalMap. Every member
 * follows the same path. If m_STAInvoker reports InvokeRequired, the member wraps a call to itself
 * and runs it through the invoker. Otherwise, inside an AutomationFlag scope, it checks IsValid
 * and forwards to an internal interface cast from this: ISinusoidalMapInternal for the geometry,
 * IRoadSurfaceMapInternal for Name and ReferencePoint, and IBaseAliasElementInternal for aliases.
 * A single reference point wrapper is built in the constructor from the map's start point, and
 * DisableElement invalidates it together with this element.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None, COM generates no class interface, so COM callers reach this
    /// object only through its interfaces, with IMASinusoidalMap as the default one.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMASinusoidalMap))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RoadSinusoidalMapAutomation : SinusoidalMapAutomation<RoadMapPoint>,
        IMASinusoidalMap, IRoadSurfaceMapInternal
    {
        /// <summary>
        /// Created once in the constructor and never replaced. ReferencePoint returns this same
        /// instance on every read, and DisableElement marks it invalid.
        /// </summary>
        private RoadReferencePointAutomation roadReferencePointAutomation;

        /// <inheritdoc cref="IMASinusoidalMap.Distance" />
        double IMASinusoidalMap.Distance
        {
            get
            {
                // When InvokeRequired is true, the getter does no work on the calling thread. It
                // hands a wrapper that re-reads this same property to m_STAInvoker.Call and
                // returns that result. The direct branch below runs only when InvokeRequired is
                // false.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda casts this to IMASinusoidalMap because explicitly implemented
                    // interface members can only be reached through the interface type, not
                    // through the class.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> mSTAIWrapper = () => ((IMASinusoidalMap)this).Distance;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                // The AutomationFlag covers both the validity check and the forwarded read. The
                // using block disposes it on every exit path, including when the COMException
                // below is thrown.
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Once the element has been disabled, IsValid is false. Callers then get a
                    // COMException with the message "Object is invalid." instead of the stale
                    // value.
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).Distance;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter wrapper takes the new value as its argument, so the value is
                    // passed along by Call rather than captured from this frame.
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double> mSTAIWrapper =
                        (double distance) => ((IMASinusoidalMap)this).Distance = distance;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    // This return is required after the dispatched call. Without it, the local
                    // branch below would also run on the calling thread and assign the value a
                    // second time.
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The value goes to ISinusoidalMapInternal unchanged; this wrapper checks no
                    // range.
                    if (IsValid)
                        ((ISinusoidalMapInternal)this).Distance = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.Height" />
        double IMASinusoidalMap.Height
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> mSTAIWrapper = () => ((IMASinusoidalMap)this).Height;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).Height;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double> mSTAIWrapper =
                        (double height) => ((IMASinusoidalMap)this).Height = height;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        ((ISinusoidalMapInternal)this).Height = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.Length" />
        double IMASinusoidalMap.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Length uses the same dispatch pattern as Distance, and the setter below
                    // mirrors it with a void wrapper.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> mSTAIWrapper = () => ((IMASinusoidalMap)this).Length;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).Length;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double> mSTAIWrapper =
                        (double length) => ((IMASinusoidalMap)this).Length = length;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        ((ISinusoidalMapInternal)this).Length = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.MaxProfileCount" />
        int IMASinusoidalMap.MaxProfileCount
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // MaxProfileCount has no setter here, so COM clients can read this limit but
                    // cannot change it through this interface.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> mSTAIWrapper = () => ((IMASinusoidalMap)this).MaxProfileCount;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).MaxProfileCount;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.Name" />
        string IMASinusoidalMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> mSTAIWrapper = () => ((IMASinusoidalMap)this).Name;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Unlike the geometry values, Name is read from IRoadSurfaceMapInternal rather
                    // than ISinusoidalMapInternal.
                    if (IsValid)
                        return ((IRoadSurfaceMapInternal)this).Name;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> mSTAIWrapper =
                        (string name) => ((IMASinusoidalMap)this).Name = name;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // A new name is written through IRoadSurfaceMapInternal, the same interface
                    // the getter reads from. A null string is passed on unchecked.
                    if (IsValid)
                        ((IRoadSurfaceMapInternal)this).Name = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.ProfileCount" />
        int IMASinusoidalMap.ProfileCount
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> mSTAIWrapper = () => ((IMASinusoidalMap)this).ProfileCount;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).ProfileCount;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // ProfileCount is an int, so its wrapper uses STACallWrapperVoid<int>, while
                    // the other geometry setters use <double>.
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int> mSTAIWrapper =
                        (int profileCount) => ((IMASinusoidalMap)this).ProfileCount = profileCount;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The count is forwarded without comparing it to MaxProfileCount here.
                    if (IsValid)
                        ((ISinusoidalMapInternal)this).ProfileCount = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.ProfileLength" />
        double IMASinusoidalMap.ProfileLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> mSTAIWrapper = () => ((IMASinusoidalMap)this).ProfileLength;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).ProfileLength;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double> mSTAIWrapper =
                        (double profileLength) => ((IMASinusoidalMap)this).ProfileLength = profileLength;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        ((ISinusoidalMapInternal)this).ProfileLength = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.ReferencePoint" />
        IMARoadReferencePointBasic IMASinusoidalMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IMARoadReferencePointBasic> mSTAIWrapper =
                        () => ((IMASinusoidalMap)this).ReferencePoint;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The internal reference point is cast to the COM-facing
                    // IMARoadReferencePointBasic. If the object does not implement that interface,
                    // the cast throws InvalidCastException rather than COMException.
                    if (IsValid)
                        return (IMARoadReferencePointBasic)((IRoadSurfaceMapInternal)this).ReferencePoint;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.Type" />
        HeightBasedSurfaceTypes IMASinusoidalMap.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<HeightBasedSurfaceTypes> mSTAIWrapper =
                        () => ((IMASinusoidalMap)this).Type;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Type is read-only here; the surface type cannot be changed through this
                    // interface.
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).Type;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.Width" />
        double IMASinusoidalMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<double> mSTAIWrapper = () => ((IMASinusoidalMap)this).Width;
                    return m_STAInvoker.Call(mSTAIWrapper);
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        return ((ISinusoidalMapInternal)this).Width;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<double> mSTAIWrapper =
                        (double width) => ((IMASinusoidalMap)this).Width = width;
                    m_STAInvoker.Call(mSTAIWrapper, value);
                    return;
                }
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    if (IsValid)
                        ((ISinusoidalMapInternal)this).Width = value;
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc cref="IMASinusoidalMap.AddAlias" />
        bool IMASinusoidalMap.AddAlias(string PropertyName)
        {
            // AddAlias uses the two-type wrapper STACallWrapper<bool, string>, so the property
            // name travels to the invoker as an argument and the bool result comes back from Call.
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string> mSTAIWrapper =
                    (string propertyName) => ((IMASinusoidalMap)this).AddAlias(propertyName);
                return m_STAInvoker.Call(mSTAIWrapper, PropertyName);
            }
            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                // The method returns the bool from IBaseAliasElementInternal.AddAlias unchanged;
                // this wrapper does not validate PropertyName.
                if (IsValid)
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                else
                    throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Each instance gets its own invoker. As a field initializer, it runs before the base
        /// constructor, so m_STAInvoker already exists while base(map) executes.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// The base constructor receives the map first. The body then casts the same map to
        /// Map&lt;RoadMapPoint&gt; to read StartPoint, and throws InvalidCastException if the map
        /// is not of that type.
        /// </summary>
        public RoadSinusoidalMapAutomation(HeightSineMap<RoadMapPoint> map) : base(map)
        {
            roadReferencePointAutomation = new RoadReferencePointAutomation(((Map<RoadMapPoint>)map).StartPoint);
        }

        /// <summary>
        /// The reference point wrapper is invalidated before base.DisableElement runs. Callers
        /// still holding that wrapper then see it as invalid, just like this element.
        /// </summary>
        protected override void DisableElement()
        {
            roadReferencePointAutomation.IsValid = false;
            base.DisableElement();
        }

        /// <summary>
        /// Unlike the COM members above, this getter does not go through m_STAInvoker and does not
        /// check IsValid. It returns the stored wrapper even after the element is disabled.
        /// </summary>
        public IRoadReferencePointBasicInternal ReferencePoint
        {
            get
            {
                return roadReferencePointAutomation;
            }
        }
    }
}
