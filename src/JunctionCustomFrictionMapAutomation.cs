/*
 * Exposes a junction friction map to COM automation clients through IMAJunctionCustomFrictionMap.
 * The constructor hands the map to the generic CustomFrictionMapAutomation base, then builds two
 * child wrappers: one for the map's start point and one for its friction table. The Table and
 * ReferencePoint properties return these two wrappers. Each COM member hands itself to STAInvoker
 * when InvokeRequired is true; otherwise it opens an AutomationFlag scope, requires IsValid and
 * forwards to the matching internal interface member, throwing COMException if the object is
 * invalid. DisableElement invalidates both children before the base disables this object.
 */
using System;

using System.Runtime.InteropServices;

using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this object through its interfaces, with
    /// IMAJunctionCustomFrictionMap as the default.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ComDefaultInterface(typeof(RoadGenerator.Automation.IMAJunctionCustomFrictionMap))]
    public class JunctionCustomFrictionMapAutomation :
        CustomFrictionMapAutomation<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint>,
        RoadGenerator.Automation.IMAJunctionCustomFrictionMap, RoadGenerator.Automation.Internal.IJunctionSurfaceMapInternal
    {
        /// <summary>
        /// Per-instance invoker consulted at the start of every COM member below.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Created once in the constructor from map.StartPoint and returned by ReferencePoint for
        /// the lifetime of this object.
        /// </summary>
        JunctionMapReferencePointAutomation referencePointAutomation;
        /// <summary>
        /// Created once from the whole map and returned by the overriding Table property.
        /// </summary>
        JunctionFrictionTableAutomation tableAutomation;

        /// <summary>
        /// Read-only for COM: only a getter is exposed, and it returns what the internal
        /// friction-map interface reports.
        /// </summary>
        RoadGenerator.Automation.Internal.CustomFrictionMapTypeInternal RoadGenerator.Automation.IMAJunctionCustomFrictionMap.CustomMapType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // The lambda reads this same COM property, so the invoker re-enters this
                    // getter, and its result is returned as is.
                    STAInvoker.STACallWrapper<RoadGenerator.Automation.Internal.CustomFrictionMapTypeInternal> sTAHandler = new STAInvoker.STACallWrapper<RoadGenerator.Automation.Internal.CustomFrictionMapTypeInternal>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).CustomMapType);
                    return m_STAInvoker.Call<RoadGenerator.Automation.Internal.CustomFrictionMapTypeInternal>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).CustomMapType;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Length has a getter and a setter, and each one does its own re-dispatch and validity
        /// check.
        /// </summary>
        Double RoadGenerator.Automation.IMAJunctionCustomFrictionMap.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<System.Double> sTAHandler = new STAInvoker.STACallWrapper<System.Double>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Length);
                    return m_STAInvoker.Call<System.Double>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Length;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    // Setters use the void wrapper, which carries the incoming value into the
                    // re-entered setter.
                    STAInvoker.STACallWrapperVoid<System.Double> sTAHandler = new STAInvoker.STACallWrapperVoid<System.Double>(v => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Length = v);
                    m_STAInvoker.Call<System.Double>(sTAHandler, value);
                    // Returning right after the marshaled call keeps the assignment below from
                    // running a second time on the calling thread.
                    return;
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Length = value;
                    return;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Name reads and writes through the junction surface interface, while Length, Width,
        /// Texture, Type and CustomMapType go through the friction-map interface.
        /// </summary>
        String RoadGenerator.Automation.IMAJunctionCustomFrictionMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<System.String> sTAHandler = new STAInvoker.STACallWrapper<System.String>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Name);
                    return m_STAInvoker.Call<System.String>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.IJunctionSurfaceMapInternal)this).Name;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<System.String> sTAHandler = new STAInvoker.STACallWrapperVoid<System.String>(v => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Name = v);
                    m_STAInvoker.Call<System.String>(sTAHandler, value);
                    return;
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    ((RoadGenerator.Automation.Internal.IJunctionSurfaceMapInternal)this).Name = value;
                    return;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Returns the reference point wrapper built from map.StartPoint, viewed through the COM
        /// reference point interface.
        /// </summary>
        RoadGenerator.Automation.IMAJunctionSurfaceReferencePoint RoadGenerator.Automation.IMAJunctionCustomFrictionMap.ReferencePoint
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<RoadGenerator.Automation.IMAJunctionSurfaceReferencePoint> sTAHandler = new STAInvoker.STACallWrapper<RoadGenerator.Automation.IMAJunctionSurfaceReferencePoint>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).ReferencePoint);
                    return m_STAInvoker.Call<RoadGenerator.Automation.IMAJunctionSurfaceReferencePoint>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    // The internal property is typed IJunctionReferencePointSurfaceInternal, so
                    // this explicit cast is checked at run time before the object goes to COM.
                    return (RoadGenerator.Automation.IMAJunctionSurfaceReferencePoint)((RoadGenerator.Automation.Internal.IJunctionSurfaceMapInternal)this).ReferencePoint;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Read-only for COM; the value comes from the Table property, which this class overrides
        /// to return tableAutomation.
        /// </summary>
        RoadGenerator.Automation.IMATable RoadGenerator.Automation.IMAJunctionCustomFrictionMap.Table
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<RoadGenerator.Automation.IMATable> sTAHandler = new STAInvoker.STACallWrapper<RoadGenerator.Automation.IMATable>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Table);
                    return m_STAInvoker.Call<RoadGenerator.Automation.IMATable>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    // The internal Table is typed ITableInternal, so it is cast to IMATable for
                    // COM clients.
                    return (RoadGenerator.Automation.IMATable)((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Table;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Texture is readable and writable; the setter marshals the enum value the same way the
        /// Double setters do.
        /// </summary>
        RoadGenerator.Automation.Internal.FrictionTextureTypeInternal RoadGenerator.Automation.IMAJunctionCustomFrictionMap.Texture
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<RoadGenerator.Automation.Internal.FrictionTextureTypeInternal> sTAHandler = new STAInvoker.STACallWrapper<RoadGenerator.Automation.Internal.FrictionTextureTypeInternal>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Texture);
                    return m_STAInvoker.Call<RoadGenerator.Automation.Internal.FrictionTextureTypeInternal>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Texture;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<RoadGenerator.Automation.Internal.FrictionTextureTypeInternal> sTAHandler = new STAInvoker.STACallWrapperVoid<RoadGenerator.Automation.Internal.FrictionTextureTypeInternal>(v => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Texture = v);
                    m_STAInvoker.Call<RoadGenerator.Automation.Internal.FrictionTextureTypeInternal>(sTAHandler, value);
                    return;
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Texture = value;
                    return;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Type has only a getter, so COM clients can read the friction-based surface type but not
        /// set it here.
        /// </summary>
        RoadGenerator.Automation.FrictionBasedSurfaceTypes RoadGenerator.Automation.IMAJunctionCustomFrictionMap.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<RoadGenerator.Automation.FrictionBasedSurfaceTypes> sTAHandler = new STAInvoker.STACallWrapper<RoadGenerator.Automation.FrictionBasedSurfaceTypes>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Type);
                    return m_STAInvoker.Call<RoadGenerator.Automation.FrictionBasedSurfaceTypes>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Type;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Width follows the same pattern as Length, delegating both reads and writes to the
        /// friction-map interface.
        /// </summary>
        Double RoadGenerator.Automation.IMAJunctionCustomFrictionMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapper<System.Double> sTAHandler = new STAInvoker.STACallWrapper<System.Double>(() => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Width);
                    return m_STAInvoker.Call<System.Double>(sTAHandler);
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    return ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Width;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
            set
            {
                if (m_STAInvoker.InvokeRequired == true)
                {
                    STAInvoker.STACallWrapperVoid<System.Double> sTAHandler = new STAInvoker.STACallWrapperVoid<System.Double>(v => ((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).Width = v);
                    m_STAInvoker.Call<System.Double>(sTAHandler, value);
                    return;
                }
                using ((new AutomationFlag(true)))
                if (IsValid == true)
                {
                    ((RoadGenerator.Automation.Internal.ICustomFrictionMapInternal)this).Width = value;
                    return;
                }
                else
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// The string argument travels with the call through the invoker, and the Boolean result is
        /// returned to the COM caller unchanged.
        /// </summary>
        Boolean RoadGenerator.Automation.IMAJunctionCustomFrictionMap.AddAlias(System.String PropertyName)
        {
            if (m_STAInvoker.InvokeRequired == true)
            {
                STAInvoker.STACallWrapper<System.Boolean, System.String> sTAHandler = new STAInvoker.STACallWrapper<System.Boolean, System.String>(((RoadGenerator.Automation.IMAJunctionCustomFrictionMap)this).AddAlias);
                return m_STAInvoker.Call<System.Boolean, System.String>(sTAHandler, PropertyName);
            }
            using ((new AutomationFlag(true)))
            if (IsValid == true)
            {
                // Alias handling goes through the shared IBaseAliasElementInternal interface, not
                // the road generator internal interfaces used by the other members.
                return ((torneTec.ModelDesk.Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
            else
                throw new System.Runtime.InteropServices.COMException("Object is invalid.");
        }

        /// <summary>
        /// The base constructor receives the map first. Both children are created afterwards from
        /// the same map and are never replaced.
        /// </summary>
        public JunctionCustomFrictionMapAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.FrictionMap<torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionMapPoint> map)
            : base(map)
        {
            referencePointAutomation = new JunctionMapReferencePointAutomation(map.StartPoint);
            tableAutomation = new JunctionFrictionTableAutomation(map);
        }

        /// <summary>
        /// Overrides the base Table so internal callers get the junction-specific table wrapper.
        /// </summary>
        public override RoadGenerator.Automation.Internal.ITableInternal Table
        {
            get
            {
                return tableAutomation;
            }
        }

        /// <summary>
        /// The children are invalidated before the base disables this map. Once the map is invalid,
        /// a child that a client holds also rejects calls.
        /// </summary>
        protected override void DisableElement()
        {
            referencePointAutomation.IsValid = false;
            tableAutomation.IsValid = false;

            base.DisableElement();
        }

        /// <summary>
        /// Internal reference point; returns the same wrapper that the COM ReferencePoint getter
        /// casts.
        /// </summary>
        public RoadGenerator.Automation.Internal.IJunctionReferencePointSurfaceInternal ReferencePoint
        {
            get
            {
                return referencePointAutomation;
            }
        }
    }
}
