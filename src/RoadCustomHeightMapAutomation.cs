/*
 * Exposes one road height map to COM clients through IMARoadCustomHeightMap and forwards each
 * member to internal interfaces of the same object. Every explicit member runs the same sequence.
 * When InvokeRequired is true, the call is issued again through the STAInvoker. Otherwise it opens
 * an AutomationFlag scope, checks IsValid and delegates to ICustomHeightMapInternal or
 * IRoadSurfaceMapInternal, throwing COMException when the element is invalid. Only Name and
 * Texture can be written over COM. The constructor builds reference point and table wrappers from
 * the map, and DisableElement invalidates both before the element itself.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Automation class for the static road scenario element "CustomHeightMap".
    /// </summary>
    /// <seealso cref="torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.CustomHeightMapAutomation{torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadMapPoint}" />
    /// <seealso cref="IMARoadCustomHeightMap" />
    /// <seealso cref="IRoadSurfaceMapInternal" />
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMARoadCustomHeightMap))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RoadCustomHeightMapAutomation : 
        CustomHeightMapAutomation<RoadMapPoint>, 
        IMARoadCustomHeightMap,
        IRoadSurfaceMapInternal
    {
        /// <summary>
        /// Wrapper over the map's StartPoint. ReferencePoint returns it, and DisableElement sets it
        /// invalid.
        /// </summary>
        private RoadReferencePointAutomation roadReferencePointAutomation;
        /// <summary>
        /// Height table wrapper over the same map, returned by the Table override.
        /// </summary>
        private RoadHeightTableAutomation tableAutomation;

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadCustomHeightMapAutomation"/> class.
        /// </summary>
        /// <param name="map">The map.</param>
        public RoadCustomHeightMapAutomation(HeightMap<RoadMapPoint> map)
            : base(map) 
        {
            // This runs after base(map), so both children are null while the base constructor
            // executes. A null map fails here with NullReferenceException, unless the base
            // constructor has already thrown.
            roadReferencePointAutomation = new RoadReferencePointAutomation(((Map<RoadMapPoint>)map).StartPoint);
            // Built once and reused for every Table request for the lifetime of this instance.
            tableAutomation = new RoadHeightTableAutomation(map);
        }

        /// <summary>
        /// Read-only over COM: the height map length has no setter on this interface.
        /// </summary>
        double IMARoadCustomHeightMap.Length
        {
            get
            {
                // When InvokeRequired is true, the getter is wrapped and sent through the invoker.
                // The invoker runs this same property again and returns its value.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IMARoadCustomHeightMap)this).Length);
                    return (double)this.m_STAInvoker.Call<double>(callWrapper);
                }
                // The scope stays open across both the validity check and the delegated read. It
                // is disposed when the block exits, also when COMException is thrown.
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomHeightMapInternal)this).Length;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Name goes through IRoadSurfaceMapInternal, not through the height map interface that the
        /// other properties use.
        /// </summary>
        string IMARoadCustomHeightMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = new STAInvoker.STACallWrapper<string>(() => ((IMARoadCustomHeightMap)this).Name);
                    return (string)this.m_STAInvoker.Call<string>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IRoadSurfaceMapInternal)this).Name;
                    throw new COMException("Object is invalid.");
                }
            }

            // On the invoker path, value is passed to Call as the argument of the void wrapper. On
            // the direct path, an invalid element is left unchanged and COMException is thrown.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> callWrapper = new STAInvoker.STACallWrapperVoid<string>(newValue => ((IMARoadCustomHeightMap)this).Name = newValue);
                    this.m_STAInvoker.Call<string>(callWrapper, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IRoadSurfaceMapInternal)this).Name = value;
                        }
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The reference point is cast explicitly to IMARoadReferencePointBasic, so an object
        /// lacking that interface raises InvalidCastException rather than COMException.
        /// </summary>
        IMARoadReferencePointBasic IMARoadCustomHeightMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMARoadReferencePointBasic> callWrapper = new STAInvoker.STACallWrapper<IMARoadReferencePointBasic>(() => ((IMARoadCustomHeightMap)this).ReferencePoint);
                    return (IMARoadReferencePointBasic)this.m_STAInvoker.Call<IMARoadReferencePointBasic>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return (IMARoadReferencePointBasic)((IRoadSurfaceMapInternal)this).ReferencePoint;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Returns the height table cast explicitly to IMATable, under the same cast rule as
        /// ReferencePoint.
        /// </summary>
        IMATable IMARoadCustomHeightMap.Table
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMATable> callWrapper = new STAInvoker.STACallWrapper<IMATable>(() => ((IMARoadCustomHeightMap)this).Table);
                    return (IMATable)this.m_STAInvoker.Call<IMATable>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return (IMATable)((ICustomHeightMapInternal)this).Table;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Texture is writable. Writes reach ICustomHeightMapInternal only while IsValid is true.
        /// </summary>
        HeightTextureTypeInternal IMARoadCustomHeightMap.Texture
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<HeightTextureTypeInternal> callWrapper = new STAInvoker.STACallWrapper<HeightTextureTypeInternal>(() => ((IMARoadCustomHeightMap)this).Texture);
                    return (HeightTextureTypeInternal)this.m_STAInvoker.Call<HeightTextureTypeInternal>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomHeightMapInternal)this).Texture;
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<HeightTextureTypeInternal> callWrapper = new STAInvoker.STACallWrapperVoid<HeightTextureTypeInternal>(newValue => ((IMARoadCustomHeightMap)this).Texture = newValue);
                    this.m_STAInvoker.Call<HeightTextureTypeInternal>(callWrapper, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ICustomHeightMapInternal)this).Texture = value;
                        }
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The surface type can only be read over COM.
        /// </summary>
        HeightBasedSurfaceTypes IMARoadCustomHeightMap.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<HeightBasedSurfaceTypes> callWrapper = new STAInvoker.STACallWrapper<HeightBasedSurfaceTypes>(() => ((IMARoadCustomHeightMap)this).Type);
                    return (HeightBasedSurfaceTypes)this.m_STAInvoker.Call<HeightBasedSurfaceTypes>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomHeightMapInternal)this).Type;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Width has no setter here, so COM clients can read it but not change it.
        /// </summary>
        double IMARoadCustomHeightMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IMARoadCustomHeightMap)this).Width);
                    return (double)this.m_STAInvoker.Call<double>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomHeightMapInternal)this).Width;
                    throw new COMException("Object is invalid.");
                }
            }
        }


        /// <summary>
        /// Field initializers run before the base constructor, so the invoker exists before the
        /// constructor body runs. Every COM member checks it first.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Gets the table.
        /// </summary>
        /// <value>
        /// The table.
        /// </value>
        public override ITableInternal Table { get { return tableAutomation; } }

        /// <summary>
        /// Flags both child wrappers invalid before base handling disables this element. Objects
        /// already handed out to clients are therefore marked invalid along with it.
        /// </summary>
        protected override void DisableElement()
        {
            roadReferencePointAutomation.IsValid = false;
            tableAutomation.IsValid = false;

            base.DisableElement();
        }

        /// <summary>
        /// Gets the reference point.
        /// </summary>
        /// <value>
        /// The reference point.
        /// </value>
        public IRoadReferencePointBasicInternal ReferencePoint { get { return roadReferencePointAutomation; } }
    }
}
