/*
 * Groups three junction surface collections, for additional height profile, friction and texture,
 * behind one COM object implementing IMASurfaces. The constructor builds all three child
 * automations from the same MapHandler<JunctionMapPoint>. When needed, the COM getters dispatch
 * through m_STAInvoker. Otherwise they check IsValid under an AutomationFlag and return the child
 * through ISurfacesInternal, cast to its COM interface. The public internal-interface getters
 * return the same children directly, and DisableElement marks all three invalid.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// COM clients see only IMASurfaces; no automatic class interface is generated.
    /// </summary>
    [ClassInterface( ClassInterfaceType.None )]
    [ComDefaultInterface( typeof( IMASurfaces ) )]
    [ComVisible( true )]
    public class JunctionSurfacesAutomation : ValidElement, IMASurfaces, ISurfacesInternal
	{
		/************************************************************************/
		/* Attributes                                                           */
		/************************************************************************/
		#region Attributes

        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Each child here is created once in the constructor and never replaced, so repeated reads
        /// return the same instance.
        /// </summary>
        private JunctionAdditionalHeightProfileSurfacesAutomation additionalHeightProfileSurfacesAutomation;
        private JunctionFrictionSurfacesAutomation frictionSurfacesAutomation;
        private JunctionTextureSurfacesAutomation textureSurfacesAutomation;

				
		#endregion Attributes

		/************************************************************************/
		/* Constructors                                                         */
		/************************************************************************/
		#region Constructors

        public JunctionSurfacesAutomation( MapHandler<JunctionMapPoint> handler )
		{
            // A null handler is rejected before any child is built, so no child exists without a
            // handler.
            if ( handler == null )
            {
                throw new ArgumentNullException( "MapHandler" );
            }

            // All three children receive the same handler instance.
            additionalHeightProfileSurfacesAutomation = new JunctionAdditionalHeightProfileSurfacesAutomation( handler );
            frictionSurfacesAutomation = new JunctionFrictionSurfacesAutomation( handler );
            textureSurfacesAutomation = new JunctionTextureSurfacesAutomation( handler );
		}

		#endregion Constructors

		/************************************************************************/
		/* Working methods                                                      */
		/************************************************************************/
		#region Working methods

		#region Additional methods

        protected override void DisableElement()
        {
            // Invalidating the children also marks objects already handed to COM clients as
            // invalid, since the getters below return these same instances.
            additionalHeightProfileSurfacesAutomation.IsValid = false;
            frictionSurfacesAutomation.IsValid = false;
            textureSurfacesAutomation.IsValid = false;
        }

        #endregion Additional methods

        #region IMSurfaces interface implementation

        IMAAdditionalHeightProfileSurfaces IMASurfaces.AdditionalHeightProfile
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    // The wrapper reads the property again through IMASurfaces, so the invoked
                    // call repeats the validity check below.
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<IMAAdditionalHeightProfileSurfaces>( () => ( ( IMASurfaces )this ).AdditionalHeightProfile ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            // The child is read through ISurfacesInternal and cast to the COM
                            // interface; a child that does not implement it causes
                            // InvalidCastException.
                            return ( IMAAdditionalHeightProfileSurfaces )( ( ISurfacesInternal )this ).AdditionalHeightProfile;
                        }
                        // Once this object is invalid, the COM getters throw instead of returning
                        // a child.
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        /// <summary>
        /// Internal accessor with no invoker dispatch or validity check; it keeps returning the
        /// child even after this object has been disabled.
        /// </summary>
        public IAdditionalHeightProfileSurfacesInternal AdditionalHeightProfile
        {
            get 
            {
                return additionalHeightProfileSurfacesAutomation;
            }
        }

        IMAFrictionSurfaces IMASurfaces.Friction
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<IMAFrictionSurfaces>( () => ( ( IMASurfaces )this ).Friction ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            // Same pattern as AdditionalHeightProfile: read the internal child,
                            // then cast it to IMAFrictionSurfaces.
                            return ( IMAFrictionSurfaces )( ( ISurfacesInternal )this ).Friction;
                        }
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        /// <summary>
        /// Unchecked internal access to the friction child, matching AdditionalHeightProfile.
        /// </summary>
        public IFrictionSurfacesInternal Friction
        {
            get 
            {
                return frictionSurfacesAutomation;
            }
        }

        IMATextureSurfaces IMASurfaces.Texture
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<IMATextureSurfaces>( () => ( ( IMASurfaces )this ).Texture ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            // Same pattern again, cast to IMATextureSurfaces.
                            return ( IMATextureSurfaces )( ( ISurfacesInternal )this ).Texture;
                        }
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        /// <summary>
        /// Unchecked internal access to the texture child; it returns the constructor's instance
        /// unchanged.
        /// </summary>
        public ITextureSurfacesInternal Texture
        {
            get 
            {
                return textureSurfacesAutomation;
            }
        }

        #endregion IMSurfaces interface implementation

        #endregion Working methods
	}
}
