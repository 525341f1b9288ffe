// CustomHeightMapAutomation.cs
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using RGD = torneTec.ModelDesk.RoadGenerator.Data;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Exposes a road generator height map to COM clients through IMACustomHeightMap and keeps a
    /// HeightTableAutomation wrapper for the same map. Each explicit interface member follows the
    /// same steps. If m_STAInvoker reports that marshalling is needed, the member re-invokes itself
    /// through the invoker and returns that result. Otherwise, inside an AutomationFlag(true)
    /// scope, it checks IsValid and delegates to a public ICustomHeightMapInternal member, or to
    /// IRoadSurfaceMapInternal for Name and ReferencePoint. When the wrapper is invalid it throws a
    /// COMException instead. The public members read and write the wrapped map obtained by casting
    /// MapToWrap. DisableElement passes invalidation on to the table wrapper.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMACustomHeightMap))]
    [ClassInterface(ClassInterfaceType.None)]
    public class CustomHeightMapAutomation : BaseMapAutomation, IMACustomHeightMap, ICustomHeightMapInternal
    {
        #region Constructors

        /// <param name="CustomHeightMap">The height map to wrap.</param>
        public CustomHeightMapAutomation(RGD.HeightMap CustomHeightMap) : base(CustomHeightMap)
        {
            // The table wrapper is built once over the same height map, and every Table read hands
            // out this same instance.
            this.m_HeightTableAutomation = new HeightTableAutomation(CustomHeightMap);
        }

        #endregion


        #region IMACustomHeightMap Members

        /// <summary>
        /// Off the STA thread the getter calls itself again through m_STAInvoker, so the validity
        /// check and the read below only run on the invoker's thread.
        /// </summary>
        double IMACustomHeightMap.Length 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<double>(
                        new STAInvoker.STACallWrapper<double>(() => ((IMACustomHeightMap)this).Length));
                }
                // The AutomationFlag scope covers both the validity check and the delegated read,
                // and it is disposed on the exception path too.
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ICustomHeightMapInternal)this).Length;
                    }
                    // An invalidated wrapper reports failure to COM as a COMException and does not
                    // touch the map.
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Same marshal, check and delegate steps as Length, with the value taken from the wrapped
        /// map's Width.
        /// </summary>
        double IMACustomHeightMap.Width 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<double>(
                        new STAInvoker.STACallWrapper<double>(() => ((IMACustomHeightMap)this).Width));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ICustomHeightMapInternal)this).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        IMATable IMACustomHeightMap.Table 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<IMATable>(
                        new STAInvoker.STACallWrapper<IMATable>(() => ((IMACustomHeightMap)this).Table));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Returns the table wrapper created in the constructor, viewed as
                        // IMATable, so repeated reads give the same object.
                        return (IMATable)((ICustomHeightMapInternal)this).Table;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Even though the internal Type is a constant, the getter still runs the validity check,
        /// so an invalid wrapper throws here too.
        /// </summary>
        HeightBasedSurfaceTypes IMACustomHeightMap.Type 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<HeightBasedSurfaceTypes>(
                        new STAInvoker.STACallWrapper<HeightBasedSurfaceTypes>(() => ((IMACustomHeightMap)this).Type));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ICustomHeightMapInternal)this).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        HeightTextureTypeInternal IMACustomHeightMap.Texture 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<HeightTextureTypeInternal>(
                        new STAInvoker.STACallWrapper<HeightTextureTypeInternal>(() => ((IMACustomHeightMap)this).Texture));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ICustomHeightMapInternal)this).Texture;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The value travels as the wrapper's argument, and the return right after
                    // keeps the assignment from running a second time on the calling thread.
                    this.m_STAInvoker.Call<HeightTextureTypeInternal>(
                        new STAInvoker.STACallWrapperVoid<HeightTextureTypeInternal>(v => ((IMACustomHeightMap)this).Texture = v),
                        value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((ICustomHeightMapInternal)this).Texture = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        IMAReferencePoint IMACustomHeightMap.ReferencePoint 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<IMAReferencePoint>(
                        new STAInvoker.STACallWrapper<IMAReferencePoint>(() => ((IMACustomHeightMap)this).ReferencePoint));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Read through the IRoadSurfaceMapInternal view rather than
                        // ICustomHeightMapInternal, then cast for COM to IMAReferencePoint.
                        return (IMAReferencePoint)((IRoadSurfaceMapInternal)this).ReferencePoint;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        String IMACustomHeightMap.Name 
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<string>(
                        new STAInvoker.STACallWrapper<string>(() => ((IMACustomHeightMap)this).Name));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // Name is read and written through IRoadSurfaceMapInternal, the same view
                        // used for ReferencePoint.
                        return ((IRoadSurfaceMapInternal)this).Name;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    this.m_STAInvoker.Call<string>(
                        new STAInvoker.STACallWrapperVoid<string>(v => ((IMACustomHeightMap)this).Name = v),
                        value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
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

        #endregion

        #region Internal

        /// <summary>
        /// Implements the mechanism to disable the wrapped element.
        /// </summary>
        protected override void DisableElement()
        {
            // Also marks the table wrapper handed out by Table as invalid, so it is disabled
            // together with this map.
            this.m_HeightTableAutomation.IsValid = false;
        }

        protected RGD.HeightMap CustomHeightMap
        {
            // The cast relies on MapToWrap holding the RGD.HeightMap passed to the constructor.
            get { return (RGD.HeightMap)this.MapToWrap; }
        }

        #endregion //Internal

        #region ICustomHeightMapInternal Members

        public double Length 
        {
            get 
            {
                // There is no thread or validity check at this level; the IMACustomHeightMap
                // members add both before calling in.
                return this.CustomHeightMap.Length;
            }
        }

        public torneTec.ModelDesk.RoadGenerator.Automation.Internal.ITableInternal Table 
        {
            get 
            {
                return this.m_HeightTableAutomation;
            }
        }

        public HeightTextureTypeInternal Texture 
        {
            get 
            {
                // Translates the map's texture into the automation enum. For example, Asphalt
                // reads as Drains. Any texture other than Concrete, Asphalt or Cobblestones,
                // NoTexture included, reads as Grass.
                switch (this.CustomHeightMap.TextureType)
                {
                    case RGD.TextureType.Concrete:
                        {
                            return HeightTextureTypeInternal.Dips;
                        }
                    case RGD.TextureType.Asphalt:
                        {
                            return HeightTextureTypeInternal.Drains;
                        }
                    case RGD.TextureType.Cobblestones:
                        {
                            return HeightTextureTypeInternal.Puddles;
                        }
                    default:
                        {
                            return HeightTextureTypeInternal.Grass;
                        }
                }
            }
            set 
            {
                // Inverse of the getter for the four named values, so writing back a value just
                // read restores a map texture of Concrete, Asphalt or Cobblestones unchanged.
                switch (value)
                {
                    case HeightTextureTypeInternal.Dips:
                        {
                            this.CustomHeightMap.TextureType = RGD.TextureType.Concrete;
                            break;
                        }
                    case HeightTextureTypeInternal.Drains:
                        {
                            this.CustomHeightMap.TextureType = RGD.TextureType.Asphalt;
                            break;
                        }
                    case HeightTextureTypeInternal.Puddles:
                        {
                            this.CustomHeightMap.TextureType = RGD.TextureType.Cobblestones;
                            break;
                        }
                    case HeightTextureTypeInternal.Grass:
                        {
                            // Grass stores NoTexture. A map whose texture was some other unnamed
                            // value and is read as Grass therefore ends up as NoTexture if that
                            // value is written back.
                            this.CustomHeightMap.TextureType = RGD.TextureType.NoTexture;
                            break;
                        }
                    default:
                        {
                            // Only integer values cast to the enum outside its four named members
                            // reach this branch.
                            throw new ArgumentOutOfRangeException();
                        }
                }
            }
        }

        public HeightBasedSurfaceTypes Type 
        {
            get 
            {
                // Always reports Custom, whatever the wrapped map contains.
                return HeightBasedSurfaceTypes.Custom;
            }
        }

        public double Width 
        {
            get 
            {
                return this.CustomHeightMap.Width;
            }
        }

        #endregion


        #region Members

        private HeightTableAutomation m_HeightTableAutomation;
        /// <summary>
        /// Each instance owns its own invoker, and its InvokeRequired decides whether a call is
        /// marshalled before the map is touched.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion
    }
}
