/*
 * Exposes a trapezoid height map to COM clients through IMATrapezoidalMap, building on the
 * sinusoidal map wrapper it extends. Every COM-facing property follows one pattern. If the
 * per-instance STAInvoker reports that the call must be handed off, the access is packaged as a
 * lambda that calls the same property again and is passed to Call. Otherwise an AutomationFlag is
 * held for the duration, IsValid is checked, and the access is forwarded to
 * ITrapezoidalMapInternal or IRoadSurfaceMapInternal. The public Angle, HeightReached and Type
 * members skip that pattern: the first two read the wrapped map directly through the
 * TrapezoidHeightMap cast, and Angle is limited to the range -90 to 90.
 */
using System;
using System.Linq;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using RGAUTOMATION_IF = torneTec.ModelDesk.RoadGenerator.Automation;
    using RGAUTOMATIONIN_IF = torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using System.Runtime.InteropServices;  // This enables COM vidisibility for the class.
    using torneTec.Common.Automation;
    using RGDATA_IF = torneTec.ModelDesk.RoadGenerator.Data;

    // The classes ClassInterface(ClassInterfaceType.None) and ComDefault
    // are used in order to prevent the creation of a standard interface.
    // All calls for MAP automation go via the IMA... interface.
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(RGAUTOMATION_IF.IMATrapezoidalMap))]
    [ComVisible(true)]
    /// <summary>
    /// This class gives access to the properties of a trapezoidal map.
    /// It is based on <see cref="SinusoidalMapAutomation"/>.
    /// </summary>
    public class TrapezoidalMapAutomation : SinusoidalMapAutomation, RGAUTOMATIONIN_IF.ITrapezoidalMapInternal, RGAUTOMATION_IF.IMATrapezoidalMap
    {
        // filter the internal object and explicitly cast it to a specific object to use type properties and methods.
        /// <summary>
        /// Gets a <see cref="TrapezoidHeightMap"/> instance to the wrapped object.
        /// </summary>
        protected RGDATA_IF.TrapezoidHeightMap TrapezoidHeightMap
        {
            get
            {
                // Casts the base's MapToWrap back to the trapezoid type so its Angle and
                // HeightReached members can be used; the explicit cast throws InvalidCastException
                // if MapToWrap does not refer to a TrapezoidHeightMap.
                return (RGDATA_IF.TrapezoidHeightMap)MapToWrap;
            }
        }

        /// <summary>
        /// Gets or sets the angle of the trapezoid flanks. Values beyond ±90 are rejected.
        /// </summary>
        public double Angle
        {
            get
            {
                // Reads straight from the wrapped map, with no validity check or thread hand-off;
                // the COM-facing Angle below adds those.
                return TrapezoidHeightMap.Angle;
            }
            set
            {
                // The bound is inclusive: 90 and -90 pass and are stored, while 90.5 or -91 give
                // an absolute value above 90 and throw before the wrapped map is touched, so a
                // rejected value leaves the previous angle in place.
                if (Math.Abs(value) > 90d)
                {
                    // No parameter name or message is supplied, so callers see only the exception
                    // type.
                    throw new ArgumentOutOfRangeException();
                }
                TrapezoidHeightMap.Angle = value;
            }
        }

        /// <summary>
        /// Gets the height reached by the trapezoid.
        /// </summary>
        public double HeightReached
        {
            get
            {
                // Read-only here and taken directly from the wrapped map; the COM-facing
                // HeightReached below adds the thread and validity handling.
                return TrapezoidHeightMap.HeightReached;
            }
        }

        /// <summary>
        /// Gets the surface type of this map.
        /// </summary>
        public override RGAUTOMATION_IF.HeightBasedSurfaceTypes Type
        {
            get
            {
                // A constant, not read from the wrapped map, so code holding this object as the
                // sinusoidal base type still gets Trapezoid from the override.
                return RGAUTOMATION_IF.HeightBasedSurfaceTypes.Trapezoid;
            }
        }

        /// <summary>
        /// Created once per instance and consulted by every COM-facing property below to decide
        /// whether the access has to go through Call instead of running directly.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="TrapezoidHeightMap"> The <see cref="TrapezoidHeightMap"/> object to wrap.</param>
        public TrapezoidalMapAutomation(RGDATA_IF.TrapezoidHeightMap TrapezoidHeightMap)
            : base((RGDATA_IF.SinusoidalHeightMap)TrapezoidHeightMap)
        {
        }

        // uses the implemented properties from this class and the parent(s)
        // here simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.Length
        {
            get
            {
                // When InvokeRequired is true, nothing is validated on this thread; all of the
                // work is deferred to the call made through the invoker.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda calls this same COM property again instead of the internal
                    // member, so whatever Call runs passes through this property's own flag and
                    // validity checks rather than skipping them.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Length);
                    // Call hands back the result as object, so the double is unboxed here; an
                    // InvalidCastException would follow if it carried any other type.
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    // The flag lives for the using block, so it is disposed on every exit path,
                    // including the COMException thrown below.
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // IsValid is checked after the flag is raised, so an invalid object still
                        // creates and disposes a flag before failing.
                        if (IsValid)
                        {
                            // The cast to the internal interface reaches the implementing member;
                            // reading Length through IMATrapezoidalMap here would call this getter
                            // again without end.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Length;
                        }
                        // The wrapped map is not touched on this path; the COM client receives a
                        // failed call instead of a value.
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper receives the new value as an argument, which Call supplies
                    // as v, so the lambda itself captures only this.
                    STAInvoker.STACallWrapperVoid<double> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<double>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Length = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // An invalid object throws without writing, so the wrapped map keeps its
                        // previous length.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Length = (double)value;
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same hand-off as Length; only the member read again inside the lambda
                    // differs.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Width);
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Forwards to the internal interface's Width, which avoids re-entering
                            // this explicit COM getter.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Width;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The width reaches the lambda as v through Call, not by capturing value.
                    STAInvoker.STACallWrapperVoid<double> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<double>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Width = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // When invalid, the throw happens before any write, so the stored width is
                        // unchanged.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Width = (double)value; // uhh, have to resolve the explicit interface implementation. ;-)
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.Height
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-reads Height through the COM interface, so the marshalled call
                    // repeats the flag and validity handling.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Height);
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Forwarded through the internal interface; Height is not stored in
                            // this wrapper.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Height;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<double>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Height = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Any double is passed on, with no range or sign check made in this
                        // wrapper.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Height = (double)value; // uhh, have to resolve the explicit interface implementation. ;-)
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        
        // simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.ProfileLength
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same marshalling pattern; the double result is unboxed from the object
                    // returned by Call.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).ProfileLength);
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Reads the profile length through the internal interface member.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).ProfileLength;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<double>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).ProfileLength = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // The value is written only when IsValid holds; otherwise the COMException
                        // leaves the profile length as it was.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).ProfileLength = (double)value; // uhh, have to resolve the explicit interface implementation. ;-)
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        int RGAUTOMATION_IF.IMATrapezoidalMap.ProfileCount
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Here the wrapper is typed for int, and the object returned by Call must be a
                    // boxed int; a boxed double would not unbox to int.
                    STAInvoker.STACallWrapper<int> staCallWrapper = new STAInvoker.STACallWrapper<int>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).ProfileCount);
                    return (int)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Forwards to the internal interface's ProfileCount.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).ProfileCount;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The int reaches the lambda as v through Call, matching the generic argument
                    // of the void wrapper.
                    STAInvoker.STACallWrapperVoid<int> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<int>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).ProfileCount = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Any int, including zero or a negative count, is forwarded; no range
                        // check is made in this wrapper and MaxProfileCount is not consulted.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).ProfileCount = (int)value; // uhh, have to resolve the explicit interface implementation. ;-)
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.Distance
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Distance uses the same hand-off; the lambda calls this COM getter again
                    // through Call.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Distance);
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Reads the distance from the internal interface member.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Distance;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The new distance is passed to Call separately and handed to the lambda as v.
                    STAInvoker.STACallWrapperVoid<double> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<double>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Distance = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Only a valid object forwards the write; otherwise the COMException is
                        // thrown and nothing is changed.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Distance = (double)value; // uhh, have to resolve the explicit interface implementation. ;-)
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        
        // simple implementation using the wrapped class
        int RGAUTOMATION_IF.IMATrapezoidalMap.MaxProfileCount
        {
            // No setter exists on this COM member, so clients can read the maximum but not assign
            // it.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The int result from the marshalled call is unboxed from the object that Call
                    // returns.
                    STAInvoker.STACallWrapper<int> staCallWrapper = new STAInvoker.STACallWrapper<int>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).MaxProfileCount);
                    return (int)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Reads the limit through the internal interface.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).MaxProfileCount;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        RGAUTOMATION_IF.HeightBasedSurfaceTypes RGAUTOMATION_IF.IMATrapezoidalMap.Type
        {
            // Read-only like MaxProfileCount; the value still goes through the thread hand-off and
            // validity check.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<RGAUTOMATION_IF.HeightBasedSurfaceTypes> staCallWrapper = new STAInvoker.STACallWrapper<RGAUTOMATION_IF.HeightBasedSurfaceTypes>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Type);
                    // The enum arrives boxed from Call and is unboxed to HeightBasedSurfaceTypes.
                    return (RGAUTOMATION_IF.HeightBasedSurfaceTypes)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Forwards to the internal interface's Type instead of returning the
                            // constant from the override above directly.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Type;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.Angle
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-reads Angle through the COM interface, not the public Angle
                    // property, so the marshalled call keeps this member's checks.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Angle);
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Reads through the internal interface member, not directly through
                            // the public Angle property above.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Angle;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The angle is handed to Call as an argument and reaches the lambda as v.
                    STAInvoker.STACallWrapperVoid<double> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<double>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Angle = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // The write goes through the internal interface member; it does not call
                        // the public Angle setter above directly.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).Angle = (double)value; // uhh, have to resolve the explicit interface implementation. ;-)
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        
        // simple implementation using the wrapped class
        double RGAUTOMATION_IF.IMATrapezoidalMap.HeightReached
        {
            // Read-only on the COM interface, but unlike the public HeightReached it adds the
            // thread hand-off and validity check.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The double result of the marshalled read is unboxed from the object returned
                    // by Call.
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).HeightReached);
                    return (double)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Reads through the internal interface rather than the
                            // TrapezoidHeightMap cast used by the public property.
                            return ((RGAUTOMATIONIN_IF.ITrapezoidalMapInternal)this).HeightReached;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        RGAUTOMATION_IF.IMAReferencePoint RGAUTOMATION_IF.IMATrapezoidalMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The reference point object returned by Call is cast back to
                    // IMAReferencePoint; a null result stays null through this cast.
                    STAInvoker.STACallWrapper<RGAUTOMATION_IF.IMAReferencePoint> staCallWrapper = new STAInvoker.STACallWrapper<RGAUTOMATION_IF.IMAReferencePoint>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).ReferencePoint);
                    return (RGAUTOMATION_IF.IMAReferencePoint)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // Unlike the trapezoid members, this goes through IRoadSurfaceMapInternal,
                        // and the result is cast to the COM interface, which throws
                        // InvalidCastException if the returned object does not implement
                        // IMAReferencePoint.
                        if (IsValid)
                            return (RGAUTOMATION_IF.IMAReferencePoint)((RGAUTOMATIONIN_IF.IRoadSurfaceMapInternal)this).ReferencePoint;
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        // simple implementation using the wrapped class
        string RGAUTOMATION_IF.IMATrapezoidalMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Name also uses the thread hand-off; the string comes back from Call as
                    // object and is cast to string.
                    STAInvoker.STACallWrapper<string> staCallWrapper = new STAInvoker.STACallWrapper<string>(() => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Name);
                    return (string)m_STAInvoker.Call(staCallWrapper);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            // Read from IRoadSurfaceMapInternal, like ReferencePoint, rather than
                            // from the trapezoid internal interface.
                            return ((RGAUTOMATIONIN_IF.IRoadSurfaceMapInternal)this).Name;
                        }
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The new name is given to Call as an argument and reaches the lambda as v.
                    STAInvoker.STACallWrapperVoid<string> staCallWrapperVoid = new STAInvoker.STACallWrapperVoid<string>(v => ((RGAUTOMATION_IF.IMATrapezoidalMap)this).Name = v);
                    m_STAInvoker.Call(staCallWrapperVoid, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        // A null or empty string is forwarded unchanged, since no check on the
                        // name is made in this wrapper.
                        if (IsValid)
                            ((RGAUTOMATIONIN_IF.IRoadSurfaceMapInternal)this).Name = (string)value;
                        else throw new COMException("Object is invalid.");
                    }
                }
            }
        }
    }
}
