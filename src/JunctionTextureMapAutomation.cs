/*
 * Exposes one junction texture map to COM automation clients. Each interface member takes the same
 * three steps. If the call is on the wrong thread, it re-dispatches itself through the STAInvoker.
 * Inside an AutomationFlag scope, it throws a COMException when the object has been invalidated.
 * Otherwise it forwards to an internal interface this object implements. The constructor wraps the
 * map's start point once in a reference-point automation object, and DisableElement marks that
 * wrapper invalid together with this element, so both stop serving clients at the same time.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents a JunctionTextureMapAutomation
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctionTextureMap))]
    public class JunctionTextureMapAutomation : TextureMapAutomation<JunctionMapPoint>, IMAJunctionTextureMap, IJunctionSurfaceMapInternal    
    {
        #region Fields
        /// <summary>
        /// The instance of the class <see cref="torneTec.Common.Automation.STAInvoker"/>
        /// to execute COM Interface messages in a thread safe manner.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="JunctionTextureMapAutomation"/> class.
        /// </summary>
        /// <param name="map">The enapsulated map.</param>
        public JunctionTextureMapAutomation(TextureMap<JunctionMapPoint> map) : base(map)
        {
            // The cast to Map<JunctionMapPoint> is what exposes StartPoint. The wrapper is built
            // only here and stored in the field, so every ReferencePoint read hands out this same
            // object, and DisableElement can reach it later.
            this.referencePointAutomation = new JunctionMapReferencePointAutomation(((Map<JunctionMapPoint>)map).StartPoint);
        }
        #endregion
        #region override
        /// <summary>
        /// Disables all related automation objects
        /// </summary>
        protected override void DisableElement()
        {
            // The wrapper is invalidated before the base disable runs, so the reference point
            // never stays valid after the map it describes has been disabled.
            this.referencePointAutomation.IsValid = false;
            base.DisableElement();
        }
        #endregion
        #region IMAJunctionTextureMap

        /// <summary>
        /// The texture map length
        /// </summary>
        double IMAJunctionTextureMap.Length
        {
            // Read through the COM interface. The value comes from ITextureMapInternal, after a
            // thread check and a validity check that every member of this class repeats.
            get
            {
                // When the invoker reports that the caller is on the wrong thread, the lambda
                // calls this same interface getter again through the invoker, and that call
                // performs the validity check and the forwarding below. The first call only
                // returns its result.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(() => ((IMAJunctionTextureMap)this).Length);
                }
                // The using block ends the AutomationFlag scope on every exit path, including the
                // COMException thrown just below.
                using (new AutomationFlag(true))
                {
                    // IsValid turns false once DisableElement has run or the surfaces collection
                    // has dropped this wrapper. Throwing here keeps clients from reading or
                    // changing a map that no longer belongs to the junction.
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // The value is read through ITextureMapInternal rather than
                    // IMAJunctionTextureMap. Casting to IMAJunctionTextureMap would re-enter this
                    // getter and recurse without end.
                    return ((ITextureMapInternal)this).Length;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The incoming value travels as the invoker's argument into the lambda. The
                    // setter then returns at once, because the re-dispatched call has already
                    // performed the assignment and the checks.
                    m_STAInvoker.Call<double>(v => ((IMAJunctionTextureMap)this).Length = v, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        // A write to an invalid object fails the same way as a read, so no change
                        // reaches a map that was removed.
                        throw new COMException("Object is invalid.");
                    }

                    ((ITextureMapInternal)this).Length = value;
                }
            }
        }

        /// <summary>
        /// The name of the texture map
        /// </summary>
        string IMAJunctionTextureMap.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(() => ((IMAJunctionTextureMap)this).Name);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // Name is read through IJunctionSurfaceMapInternal, not ITextureMapInternal
                    // like the other map values, so a change to how names are stored affects this
                    // member separately.
                    return ((IJunctionSurfaceMapInternal)this).Name;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<string>(v => ((IMAJunctionTextureMap)this).Name = v, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    ((IJunctionSurfaceMapInternal)this).Name = value;
                }
            }
        }

        /// <summary>
        /// The orientation of the texture map
        /// </summary>
        TextureMapOrientationTypesInternal IMAJunctionTextureMap.Orientation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<TextureMapOrientationTypesInternal>(() => ((IMAJunctionTextureMap)this).Orientation);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // The orientation comes back as the internal enum type unchanged; no
                    // conversion happens at the COM boundary.
                    return ((ITextureMapInternal)this).Orientation;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<TextureMapOrientationTypesInternal>(v => ((IMAJunctionTextureMap)this).Orientation = v, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    ((ITextureMapInternal)this).Orientation = value;                    
                }
            }
        }
        /// <summary>
        /// The reference point of the texture map
        /// </summary>
        IMAJunctionSurfaceReferencePoint IMAJunctionTextureMap.ReferencePoint
        {
            get
            {
                // ReferencePoint has no setter, so clients can only read the point object and
                // cannot swap it.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<IMAJunctionSurfaceReferencePoint>(() => ((IMAJunctionTextureMap)this).ReferencePoint);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // The internal reference point is cast to the COM-facing interface. If the
                    // object did not implement IMAJunctionSurfaceReferencePoint, this would throw
                    // InvalidCastException rather than return null.
                    return (IMAJunctionSurfaceReferencePoint)((IJunctionSurfaceMapInternal)this).ReferencePoint;
                }
            }
        }

        /// <summary>
        /// The texture of the texture map
        /// </summary>
        TextureTypeInternal IMAJunctionTextureMap.Texture
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<TextureTypeInternal>(() => ((IMAJunctionTextureMap)this).Texture);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // Texture is forwarded in both directions without any range check here.
                    // Accepting or rejecting a value is left to ITextureMapInternal.
                    return ((ITextureMapInternal)this).Texture;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<TextureTypeInternal>(v => ((IMAJunctionTextureMap)this).Texture = v, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    ((ITextureMapInternal)this).Texture = value;
                }
            }
        }

        /// <summary>
        /// The type of the surface
        /// </summary>
        TextureBasedSurfaceTypesInternal IMAJunctionTextureMap.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<TextureBasedSurfaceTypesInternal>(() => ((IMAJunctionTextureMap)this).Type);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // Type is read-only through this interface, so automation clients cannot
                    // change the surface type of an existing map.
                    return ((ITextureMapInternal)this).Type;
                }
            }
        }

        /// <summary>
        /// The texture map horizontal surface width
        /// </summary>
        double IMAJunctionTextureMap.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double>(() => ((IMAJunctionTextureMap)this).Width);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    // Width is forwarded unchanged, like Length; any limits on values are enforced
                    // only by the internal implementation.
                    return ((ITextureMapInternal)this).Width;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<double>(v => ((IMAJunctionTextureMap)this).Width = v, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }

                    ((ITextureMapInternal)this).Width = value;
                }
            }
        }

        /// <summary>
        /// Adds a new alias.
        /// </summary>
        /// <param name="PropertyName">The property name.</param>
        /// <returns><c>true</c>, if adding an alias was successful, otherwise <c>false</c>.</returns>
        bool IMAJunctionTextureMap.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The property name is passed as the invoker's argument, and the boolean result
                // comes back from the STA thread.
                return m_STAInvoker.Call<bool, string>(name => ((IMAJunctionTextureMap)this).AddAlias(name), PropertyName);
            }
            using (new AutomationFlag(true))
            {
                // Invalid check
                if (!IsValid)
                {
                    throw new COMException("Object is invalid.");
                }
                // The result of the internal alias call is returned as it is, so false from the
                // internal layer reaches the client unchanged.
                return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
            }
        }
        #endregion
        #region private fields
        /// <summary>
        /// Set once by the constructor and never replaced. The ReferencePoint property and
        /// DisableElement share this one instance.
        /// </summary>
        private JunctionMapReferencePointAutomation referencePointAutomation;
        #endregion

        #region properties

        /// <summary>
        /// The reference point of the texture map
        /// </summary>
        public IJunctionReferencePointSurfaceInternal ReferencePoint => this.referencePointAutomation;

        #endregion
    }
}
