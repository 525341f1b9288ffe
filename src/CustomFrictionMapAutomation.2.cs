/*
 * Exposes a wrapped FrictionMap to COM automation clients through two views: explicit
 * IMACustomFrictionMap members for callers, and public ICustomFrictionMapInternal members that
 * read and write the map directly. Each explicit member first checks m_STAInvoker.InvokeRequired
 * and, if it is set, re-enters itself through the invoker. Otherwise it holds an AutomationFlag
 * for the call, checks IsValid, and then either forwards to the internal member or throws a
 * COMException. The friction table is wrapped once in the constructor and that one wrapper is
 * returned by every Table read. DisableElement invalidates that wrapper along with this map.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.RoadGenerator.Data;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a custom friction map and offers access to its properties.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMACustomFrictionMap))]
    public class CustomFrictionMapAutomation : BaseMapAutomation, IMACustomFrictionMap
        ,ICustomFrictionMapInternal
    {
        #region Debug interface properties
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.Length"/> for more information.
        /// </summary>
        double IMACustomFrictionMap.Length
        {
            get
            {
                // When InvokeRequired is true, the getter packs a call to itself into a delegate,
                // passes it to m_STAInvoker.Call, and returns whatever that call returns, so
                // nothing below runs on this pass.
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<double> CallFunc = () => ((IMACustomFrictionMap)this).Length;
                    return m_STAInvoker.Call(CallFunc);
                }

                // The AutomationFlag lives for the using block, so it is disposed both on a normal
                // return and when the COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    // Only a valid object reaches the wrapped map; otherwise the caller gets a
                    // COMException with a fixed message instead of a value.
                    if(IsValid)
                    {
                        return ((ICustomFrictionMapInternal)this).Length;
                    }
                
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.Width"/> for more information.
        /// </summary>
        double IMACustomFrictionMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<double> CallFunc = () => ((IMACustomFrictionMap)this).Width;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if(IsValid)
                    {
                        return ((ICustomFrictionMapInternal)this).Width;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.Table"/> for more information.
        /// </summary>
        IMATable IMACustomFrictionMap.Table
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<IMATable> CallFunc = () => ((IMACustomFrictionMap)this).Table;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if(IsValid)
                    {
                        // The internal view hands back an ITableInternal, cast here to IMATable;
                        // it is the same FrictionTableAutomation instance on every read, created
                        // in the constructor.
                        return (IMATable)((ICustomFrictionMapInternal)this).Table;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.Type"/> for more information.
        /// </summary>
        FrictionBasedSurfaceTypes IMACustomFrictionMap.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes> CallFunc = () => ((IMACustomFrictionMap)this).Type;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if(IsValid)
                    {
                        // Resolves to the public Type property, which returns Custom for every
                        // instance, so a valid object never yields any other surface type here.
                        return ((ICustomFrictionMapInternal)this).Type;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.Texture"/> for more information.
        /// </summary>
        FrictionTextureTypeInternal IMACustomFrictionMap.Texture
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<FrictionTextureTypeInternal> CallFunc = () => ((IMACustomFrictionMap)this).Texture;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if(IsValid)
                    {
                        return ((ICustomFrictionMapInternal)this).Texture;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // The setter uses the same routing as the getter, but since there is no result it
                // needs an else branch: after m_STAInvoker.Call has taken the value, nothing else
                // runs here.
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapperVoid<FrictionTextureTypeInternal> CallFunc = v => ((IMACustomFrictionMap)this).Texture = v;
                    m_STAInvoker.Call(CallFunc, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Validity is checked before the texture mapping runs, so an out-of-range
                        // value written to an invalid object fails with the COMException rather
                        // than ArgumentOutOfRangeException.
                        if (IsValid)
                        {
                            ((ICustomFrictionMapInternal)this).Texture = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.CustomMapType"/> for more information.
        /// </summary>
        CustomFrictionMapTypeInternal IMACustomFrictionMap.CustomMapType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<CustomFrictionMapTypeInternal> CallFunc = () => ((IMACustomFrictionMap)this).CustomMapType;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if(IsValid)
                    {
                        return ((ICustomFrictionMapInternal)this).CustomMapType;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.ReferencePoint"/> for more information.
        /// </summary>
        IMAReferencePoint IMACustomFrictionMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<IMAReferencePoint> CallFunc = () => ((IMACustomFrictionMap)this).ReferencePoint;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // ReferencePoint is read through the IRoadSurfaceMapInternal view rather
                        // than ICustomFrictionMapInternal, the same view that Name uses below, and
                        // is then cast to IMAReferencePoint.
                        return (IMAReferencePoint)((IRoadSurfaceMapInternal)this).ReferencePoint;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMACustomFrictionMap.Name"/> for more information.
        /// </summary>
        string IMACustomFrictionMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<string> CallFunc = () => ((IMACustomFrictionMap)this).Name;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadSurfaceMapInternal)this).Name;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapperVoid<string> CallFunc = v => ((IMACustomFrictionMap)this).Name = v;
                    m_STAInvoker.Call(CallFunc, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // Name writes also go through IRoadSurfaceMapInternal and are guarded in
                        // the same way as the Texture setter: an invalid object throws before
                        // anything is written.
                        if (IsValid)
                        {
                            ((IRoadSurfaceMapInternal)this).Name = value;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Typed view of the base class's MapToWrap. The constructor passes a FrictionMap to the
        /// base, and every public property below reads or writes through this cast.
        /// </summary>
        protected FrictionMap CustomFrictionMap
        {
            get
            {
                return (FrictionMap)MapToWrap;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomFrictionMapAutomation"></see> class.
        /// </summary>
        /// <param name="CustomFrictionMap">The friction map to wrap.</param>
        public CustomFrictionMapAutomation(FrictionMap CustomFrictionMap) 
            : base(CustomFrictionMap)
        {
            // The same map is wrapped in a FrictionTableAutomation exactly once; Table hands out
            // this single instance, and DisableElement invalidates it.
            m_FrictionTableAutomation = new FrictionTableAutomation(CustomFrictionMap);
        }

        /*  --- Attributes ---- */

        private FrictionTableAutomation m_FrictionTableAutomation;
        /// <summary>
        /// Each instance has its own STAInvoker, which every explicit interface member above
        /// consults before any other work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /*  ---- Properties ----- */

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ICustomFrictionMapInternal.Length"></see> for more information.
        /// </summary>
        public double Length
        {
            // Reads and writes go straight to the wrapped map, with no validity check and no
            // invoker routing; the IMACustomFrictionMap view exposes only this getter.
            get
            {
                return CustomFrictionMap.Length;
            }
            set { CustomFrictionMap.Length = value; }
        }

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ICustomFrictionMapInternal.Table"></see> for more information.
        /// </summary>
        public ITableInternal Table
        {
            get
            {
                // Returns the wrapper built in the constructor rather than a new one, so any
                // holder of it sees its IsValid set to false when DisableElement runs.
                return m_FrictionTableAutomation;
            }
        }

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ICustomFrictionMapInternal.Texture"></see> for more information.
        /// </summary>
        public FrictionTextureTypeInternal Texture
        {
            get
            {
                // Maps the data model's TextureType onto the automation enum: Dry to Dry, Icy to
                // Ice and Wet to Wet, while Undefined and any other value fall through to None.
                switch (CustomFrictionMap.TextureType)
                {
                    case TextureType.Dry:
                        return FrictionTextureTypeInternal.Dry;
                    case TextureType.Icy:
                        return FrictionTextureTypeInternal.Ice;
                    case TextureType.Wet:
                        return FrictionTextureTypeInternal.Wet;
                    default:
                        return FrictionTextureTypeInternal.None;
                }
            }
            set
            {            
                // The reverse mapping sends None to Undefined, so setting None and reading it back
                // yields None again. A value outside the four named members, such as an undefined
                // integer cast to the enum, throws ArgumentOutOfRangeException and leaves
                // TextureType unchanged.
                switch (value)
                {
                    case FrictionTextureTypeInternal.Dry:
                        CustomFrictionMap.TextureType = TextureType.Dry;
                        break;                
                    case FrictionTextureTypeInternal.Ice:
                        CustomFrictionMap.TextureType = TextureType.Icy;
                        break;
                    case FrictionTextureTypeInternal.Wet:
                        CustomFrictionMap.TextureType = TextureType.Wet;
                        break;
                    case FrictionTextureTypeInternal.None:
                        CustomFrictionMap.TextureType = TextureType.Undefined;
                        break;
                    default:                                   
                        throw new ArgumentOutOfRangeException();                
                }
            }
        }    

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ICustomFrictionMapInternal.Type"></see> for more information.
        /// </summary>
        public FrictionBasedSurfaceTypes Type
        {
            get
            {
                // A constant: this class reports Custom whatever the wrapped map holds.
                return FrictionBasedSurfaceTypes.Custom;
            }
        }

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ICustomFrictionMapInternal.Width"></see> for more information.
        /// </summary>
        public double Width
        {
            // Like Length, this is a direct pass-through to the wrapped map with no checks;
            // IMACustomFrictionMap exposes only the getter.
            get
            {
                return CustomFrictionMap.Width;
            }
            set { CustomFrictionMap.Width = value; }
        }

        /// <summary>
        /// See <see cref="ICustomFrictionMapInternal.CustomMapType"></see> for more information.
        /// </summary>
        public CustomFrictionMapTypeInternal CustomMapType
        {
            get
            {
                // Cast directly because the map's table types have the values of the automation
                // enum; no translation is needed here.
                return (CustomFrictionMapTypeInternal)CustomFrictionMap.FrictionMapTableType;
            }
        }

        /*  ---- Methods -----  */

        protected override void DisableElement()
        {
            // Sets IsValid to false on the table wrapper that Table hands out, so that wrapper's
            // validity follows this map when the map is disabled.
            m_FrictionTableAutomation.IsValid = false;
        }
    }
}
