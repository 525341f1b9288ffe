/*
 * Exposes one road friction map to COM clients through IMARoadCustomFrictionMap and forwards every
 * member to internal interfaces of the same object. Each explicit member follows one pattern. When
 * the STAInvoker reports InvokeRequired, the call is wrapped and issued again through the invoker.
 * Otherwise it opens an AutomationFlag scope and checks IsValid, then reads or writes through
 * ICustomFrictionMapInternal, IRoadSurfaceMapInternal or IBaseAliasElementInternal, or throws a
 * COMException. The constructor builds a reference point wrapper and a table wrapper from the map,
 * and DisableElement marks both invalid together with this element.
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
    /// Automation class for the static road scenario element "CustomFrictionMap".
    /// </summary>
    /// <seealso cref="torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.CustomFrictionMapAutomation{torneTec.ScenarioManagement.ScenarioAccess.Data.Road.RoadMapPoint}" />
    /// <seealso cref="IMARoadCustomFrictionMap" />
    /// <seealso cref="IRoadSurfaceMapInternal" />
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMARoadCustomFrictionMap))]
    [ClassInterface(ClassInterfaceType.None)]
    public class RoadCustomFrictionMapAutomation : 
        CustomFrictionMapAutomation<RoadMapPoint>, 
        IMARoadCustomFrictionMap,
        IRoadSurfaceMapInternal
    {
        /// <summary>
        /// Wrapper over the map's StartPoint. ReferencePoint hands it out, and DisableElement sets
        /// it invalid.
        /// </summary>
        private RoadReferencePointAutomation roadReferencePointAutomation;
        /// <summary>
        /// Wrapper over the table of the same map. The Table override returns it, and
        /// DisableElement sets it invalid.
        /// </summary>
        private RoadFrictionTableAutomation tableAutomation;

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadCustomFrictionMapAutomation"/> class.
        /// </summary>
        /// <param name="map">The map.</param>
        public RoadCustomFrictionMapAutomation(FrictionMap<RoadMapPoint> map)
            : base(map) 
        {
            // This runs only after base(map) has finished, so ReferencePoint and Table return null
            // while the base constructor executes. The map is viewed as Map<RoadMapPoint> to reach
            // StartPoint. A null map throws NullReferenceException here, unless the base
            // constructor has already thrown.
            roadReferencePointAutomation = new RoadReferencePointAutomation(((Map<RoadMapPoint>)map).StartPoint);
            // Both child wrappers are built once per instance and reused for every later Table and
            // ReferencePoint request.
            tableAutomation = new RoadFrictionTableAutomation(map);
        }

        /// <summary>
        /// Read-only over COM: there is no setter, so the custom map type cannot be changed through
        /// this interface.
        /// </summary>
        CustomFrictionMapTypeInternal IMARoadCustomFrictionMap.CustomMapType
        {
            get
            {
                // When InvokeRequired is true, the whole getter is sent through the invoker and
                // its result is returned. The internal map is then reached only inside the
                // invoker's call.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda reads this same COM property again, so the validity check and
                    // delegation below run within the invoker's call.
                    STAInvoker.STACallWrapper<CustomFrictionMapTypeInternal> callWrapper = new STAInvoker.STACallWrapper<CustomFrictionMapTypeInternal>(() => ((IMARoadCustomFrictionMap)this).CustomMapType);
                    return (CustomFrictionMapTypeInternal)this.m_STAInvoker.Call<CustomFrictionMapTypeInternal>(callWrapper);
                }
                // The flag is created with true around both the validity check and the delegated
                // access. It is disposed when the block exits, including on the COMException path.
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    // After DisableElement, IsValid is false, so every call ends in the throw
                    // below and never reaches the internal map.
                    if (this.IsValid)
                        return ((ICustomFrictionMapInternal)this).CustomMapType;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Length can be read and written over COM. The setter uses the same thread and validity
        /// steps as the getter.
        /// </summary>
        double IMARoadCustomFrictionMap.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IMARoadCustomFrictionMap)this).Length);
                    return (double)this.m_STAInvoker.Call<double>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomFrictionMapInternal)this).Length;
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper takes the new value as its parameter, so value is passed to
                    // Call as an argument rather than captured by the lambda.
                    STAInvoker.STACallWrapperVoid<double> callWrapper = new STAInvoker.STACallWrapperVoid<double>(newValue => ((IMARoadCustomFrictionMap)this).Length = newValue);
                    this.m_STAInvoker.Call<double>(callWrapper, value);
                }
                else
                {
                    // Writes reach the internal interface only on a valid element. On an invalid
                    // one nothing is changed and COMException is thrown.
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ICustomFrictionMapInternal)this).Length = value;
                        }
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The name is read and written through IRoadSurfaceMapInternal, not through the friction
        /// map interface that most other members use.
        /// </summary>
        string IMARoadCustomFrictionMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = new STAInvoker.STACallWrapper<string>(() => ((IMARoadCustomFrictionMap)this).Name);
                    return (string)this.m_STAInvoker.Call<string>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IRoadSurfaceMapInternal)this).Name;
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> callWrapper = new STAInvoker.STACallWrapperVoid<string>(newValue => ((IMARoadCustomFrictionMap)this).Name = newValue);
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
        /// Returns the road reference point built from the map's StartPoint, typed as the COM
        /// interface IMARoadReferencePointBasic.
        /// </summary>
        IMARoadReferencePointBasic IMARoadCustomFrictionMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMARoadReferencePointBasic> callWrapper = new STAInvoker.STACallWrapper<IMARoadReferencePointBasic>(() => ((IMARoadCustomFrictionMap)this).ReferencePoint);
                    return (IMARoadReferencePointBasic)this.m_STAInvoker.Call<IMARoadReferencePointBasic>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    // This is an explicit cast. If the internal reference point does not implement
                    // IMARoadReferencePointBasic, the caller gets InvalidCastException instead of
                    // COMException.
                    if (this.IsValid)
                        return (IMARoadReferencePointBasic)((IRoadSurfaceMapInternal)this).ReferencePoint;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        IMATable IMARoadCustomFrictionMap.Table
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMATable> callWrapper = new STAInvoker.STACallWrapper<IMATable>(() => ((IMARoadCustomFrictionMap)this).Table);
                    return (IMATable)this.m_STAInvoker.Call<IMATable>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    // The internal Table is cast explicitly to IMATable, so an object without that
                    // interface raises InvalidCastException.
                    if (this.IsValid)
                        return (IMATable)((ICustomFrictionMapInternal)this).Table;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Texture can be read and written. Writes reach ICustomFrictionMapInternal only while
        /// IsValid is true.
        /// </summary>
        FrictionTextureTypeInternal IMARoadCustomFrictionMap.Texture
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<FrictionTextureTypeInternal> callWrapper = new STAInvoker.STACallWrapper<FrictionTextureTypeInternal>(() => ((IMARoadCustomFrictionMap)this).Texture);
                    return (FrictionTextureTypeInternal)this.m_STAInvoker.Call<FrictionTextureTypeInternal>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomFrictionMapInternal)this).Texture;
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<FrictionTextureTypeInternal> callWrapper = new STAInvoker.STACallWrapperVoid<FrictionTextureTypeInternal>(newValue => ((IMARoadCustomFrictionMap)this).Texture = newValue);
                    this.m_STAInvoker.Call<FrictionTextureTypeInternal>(callWrapper, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ICustomFrictionMapInternal)this).Texture = value;
                        }
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Read-only surface type, taken from ICustomFrictionMapInternal.
        /// </summary>
        FrictionBasedSurfaceTypes IMARoadCustomFrictionMap.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes> callWrapper = new STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes>(() => ((IMARoadCustomFrictionMap)this).Type);
                    return (FrictionBasedSurfaceTypes)this.m_STAInvoker.Call<FrictionBasedSurfaceTypes>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomFrictionMapInternal)this).Type;
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Width is read and written under the same thread and validity rules as Length.
        /// </summary>
        double IMARoadCustomFrictionMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IMARoadCustomFrictionMap)this).Width);
                    return (double)this.m_STAInvoker.Call<double>(callWrapper);
                }
                using (AutomationFlag automationFlag = new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ICustomFrictionMapInternal)this).Width;
                    throw new COMException("Object is invalid.");
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> callWrapper = new STAInvoker.STACallWrapperVoid<double>(newValue => ((IMARoadCustomFrictionMap)this).Width = newValue);
                    this.m_STAInvoker.Call<double>(callWrapper, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((ICustomFrictionMapInternal)this).Width = value;
                        }
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }


        /// <summary>
        /// A method rather than a property. Its result is what IBaseAliasElementInternal.AddAlias
        /// returns for the given property name.
        /// </summary>
        bool IMARoadCustomFrictionMap.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // A method group is wrapped here instead of a lambda. PropertyName is passed to
                // Call, so this same method runs again through the invoker with that argument.
                STAInvoker.STACallWrapper<bool, string> callWrapper = new STAInvoker.STACallWrapper<bool, string>(((IMARoadCustomFrictionMap)this).AddAlias);
                return (bool)this.m_STAInvoker.Call<bool, string>(callWrapper, PropertyName);
            }
            using (AutomationFlag automationFlag = new AutomationFlag(true))
            {
                if (this.IsValid)
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Each instance owns its own invoker. C# runs field initializers before the base
        /// constructor, so the invoker already exists during construction, and every COM member
        /// checks its InvokeRequired first.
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
        /// Marks both child wrappers invalid before the base class disables this element. A
        /// reference point or table that a client still holds is therefore flagged invalid as well.
        /// </summary>
        protected override void DisableElement()
        {
            roadReferencePointAutomation.IsValid = false;
            tableAutomation.IsValid = false;

            // Base handling runs last, after the children have been flagged.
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
