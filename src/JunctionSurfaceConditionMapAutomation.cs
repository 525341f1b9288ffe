/*
 * Exposes a junction's surface condition map to COM automation clients through
 * IMAJunctionSurfaceConditionMap, wrapping the TireMap<JunctionMapPoint> that is handed to the
 * base class. Every COM accessor follows the same sequence. If m_STAInvoker reports
 * InvokeRequired, the call is wrapped and handed to the invoker, and the wrapper calls the same
 * accessor again. Otherwise an AutomationFlag is held, IsValid is checked, and the work is
 * delegated to the member of the same name on ISurfaceConditionMapInternal or
 * IJunctionSurfaceMapInternal. A reference-point automation object is created once from the map's
 * start point and is invalidated together with this object in DisableElement.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// COM clients see only the members of IMAJunctionSurfaceConditionMap, because
    /// ClassInterfaceType.None suppresses an automatically generated class interface and
    /// ComDefaultInterface names the interface exposed by default.
    /// </summary>
    [ClassInterface( ClassInterfaceType.None )]
    [ComDefaultInterface( typeof( IMAJunctionSurfaceConditionMap ) )]
    [ComVisible( true )]
    public class JunctionSurfaceConditionMapAutomation : SurfaceConditionMapAutomation<JunctionMapPoint>, IMAJunctionSurfaceConditionMap, IJunctionSurfaceMapInternal
	{
		/************************************************************************/
		/* Attributes                                                           */
		/************************************************************************/
		#region Attributes

        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Created once in the constructor and returned unchanged by ReferencePoint, so every
        /// caller gets the same instance and sees it marked invalid when this map is disabled.
        /// </summary>
        private JunctionMapReferencePointAutomation referencePointAutomation;
        
        #endregion Attributes

		/************************************************************************/
		/* Constructors                                                         */
		/************************************************************************/
		#region Constructors

        public JunctionSurfaceConditionMapAutomation( TireMap<JunctionMapPoint> map )
            : base( map )
		{
            // Built from map.StartPoint after the base constructor has run; map must not be null,
            // since the StartPoint access would fail.
            referencePointAutomation = new JunctionMapReferencePointAutomation( map.StartPoint );
		}
        
        #endregion Constructors

		/************************************************************************/
		/* Working methods                                                      */
		/************************************************************************/
		#region Working methods

		#region Additional methods

        protected override void DisableElement()
        {
            // The reference point is invalidated before the base disables this object, so a
            // reference point handed out earlier is marked invalid along with its map rather than
            // outliving it.
            referencePointAutomation.IsValid = false;
            base.DisableElement();
        }

		#endregion Additional methods

		#region IMSurfaceFeature interface implementation
        
        /// <summary>
        /// Read/write through COM; both accessors forward to ISurfaceConditionMapInternal.Length.
        /// </summary>
        double IMAJunctionSurfaceConditionMap.Length
        {
            get
            {
                // When the invoker reports that an invoke is required, the getter returns whatever
                // the invoker's call produces instead of reading the map directly.
                if ( m_STAInvoker.InvokeRequired )
                {
                    // The lambda reads the property back through the COM interface, so the invoked
                    // call takes this same path again and ends in the else branch once the invoker
                    // runs it where no invoke is required.
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<double>( () => ((IMAJunctionSurfaceConditionMap)this).Length ) );
                }
                else
                {
                    // The using block disposes the flag on every exit, including the exception
                    // thrown below for an invalid object.
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            return ( ( ISurfaceConditionMapInternal )this ).Length;
                        }
                        // An invalidated map, see DisableElement, surfaces to COM clients as a
                        // COMException instead of a value.
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
            set
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    // The setter passes value as the invoker's argument rather than capturing it,
                    // and the wrapper assigns it back through the COM interface.
                    m_STAInvoker.Call( new STAInvoker.STACallWrapperVoid<double>( v => ((IMAJunctionSurfaceConditionMap)this).Length = v ), value );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            ( ( ISurfaceConditionMapInternal )this ).Length = value;
                        }
                        else
                        {
                            // Writing to an invalid map throws and assigns nothing.
                            throw new COMException( "Object is invalid." );
                        }
                    }
                }
            }
        }


        #endregion IMSurfaceFeature interface implementation


		#region IJunctionSurfaceMapInternal interface implementation

		/// <summary>
		/// Read/write name, forwarded to IJunctionSurfaceMapInternal.Name rather than to
		/// ISurfaceConditionMapInternal as Length and Width are.
		/// </summary>
		string IMAJunctionSurfaceConditionMap.Name
		{
			get
			{
				if ( m_STAInvoker.InvokeRequired )
				{
					return m_STAInvoker.Call( new STAInvoker.STACallWrapper<string>( () => ((IMAJunctionSurfaceConditionMap)this).Name ) );
				}
				else
				{
					using ( AutomationFlag flag = new AutomationFlag( true ) )
					{
						if ( IsValid )
						{
							return ( ( IJunctionSurfaceMapInternal )this ).Name;
						}
						throw new COMException( "Object is invalid." );
					}
				}
			}
			set
			{
				if ( m_STAInvoker.InvokeRequired )
				{
					// Same hand-off as the Length setter: the new name travels as the invoker's
					// argument.
					m_STAInvoker.Call( new STAInvoker.STACallWrapperVoid<string>( v => ((IMAJunctionSurfaceConditionMap)this).Name = v ), value );
				}
				else
				{
					using ( AutomationFlag flag = new AutomationFlag( true ) )
					{
						if ( IsValid )
						{
							( ( IJunctionSurfaceMapInternal )this ).Name = value;
						}
						else
						{
							// Setting a name on an invalid map throws as well; nothing is
							// assigned.
							throw new COMException( "Object is invalid." );
						}
					}
				}
			}
		}

		/// <summary>
		/// Read-only through COM; the getter hands out the reference point reached through
		/// IJunctionSurfaceMapInternal.
		/// </summary>
		IMAJunctionSurfaceReferencePoint IMAJunctionSurfaceConditionMap.ReferencePoint
		{
			get
			{
                if ( m_STAInvoker.InvokeRequired )
                {
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<IMAJunctionSurfaceReferencePoint>( () => ((IMAJunctionSurfaceConditionMap)this).ReferencePoint ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            // The internal reference point is cast to the COM interface; if the
                            // returned object does not implement IMAJunctionSurfaceReferencePoint,
                            // this cast throws InvalidCastException rather than yielding null.
                            return ( IMAJunctionSurfaceReferencePoint )( ( IJunctionSurfaceMapInternal )this ).ReferencePoint;
                        }
                        throw new COMException( "Object is invalid." );
                    }
                }
			}
		}

        /// <summary>
        /// Tire parameter is read/write and delegated to
        /// ISurfaceConditionMapInternal.TireParameter, using the TireParameterTypesInternal type on
        /// both sides.
        /// </summary>
        TireParameterTypesInternal IMAJunctionSurfaceConditionMap.TireParameter
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<TireParameterTypesInternal>( () => ((IMAJunctionSurfaceConditionMap)this).TireParameter ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            return ( ( ISurfaceConditionMapInternal )this ).TireParameter;
                        }
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
            set
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    m_STAInvoker.Call( new STAInvoker.STACallWrapperVoid<TireParameterTypesInternal>( v => ((IMAJunctionSurfaceConditionMap)this).TireParameter = v ), value );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            ( ( ISurfaceConditionMapInternal )this ).TireParameter = value;
                        }
                        else
                        {
                            throw new COMException( "Object is invalid." );
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Surface type is read-only through COM, although it comes from the same internal
		/// interface as the writable Length, Width and TireParameter.
		/// </summary>
		FrictionBasedSurfaceTypes IMAJunctionSurfaceConditionMap.Type
		{
			get
			{
                if ( m_STAInvoker.InvokeRequired )
                {
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<FrictionBasedSurfaceTypes>( () => ((IMAJunctionSurfaceConditionMap)this).Type ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            return ( ( ISurfaceConditionMapInternal )this ).Type;
                        }
                        throw new COMException( "Object is invalid." );
                    }
                }
			}
		}

        /// <summary>
        /// Width mirrors Length: it is read/write, is delegated to
        /// ISurfaceConditionMapInternal.Width, and throws the same invalid-object exception in both
        /// directions.
        /// </summary>
        double IMAJunctionSurfaceConditionMap.Width
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    return m_STAInvoker.Call( new STAInvoker.STACallWrapper<double>( () => ((IMAJunctionSurfaceConditionMap)this).Width ) );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            return ( ( ISurfaceConditionMapInternal )this ).Width;
                        }
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
            set
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    m_STAInvoker.Call( new STAInvoker.STACallWrapperVoid<double>( v => ((IMAJunctionSurfaceConditionMap)this).Width = v ), value );
                }
                else
                {
                    using ( AutomationFlag flag = new AutomationFlag( true ) )
                    {
                        if ( IsValid )
                        {
                            ( ( ISurfaceConditionMapInternal )this ).Width = value;
                        }
                        else
                        {
                            throw new COMException( "Object is invalid." );
                        }
                    }
                }
            }
        }
        
        #endregion IJunctionSurfaceMapInternal interface implementation

		#region IBaseAliasElementInternal interface implementation
        
        /// <summary>
        /// Adds an alias for the named property through IBaseAliasElementInternal and returns that
        /// call's bool result.
        /// </summary>
        bool IMAJunctionSurfaceConditionMap.AddAlias( string PropertyName )
        {
			if ( m_STAInvoker.InvokeRequired )
			{
				// The method group itself is wrapped here, with PropertyName passed as the
				// invoker's argument, so the invoked call re-enters this method with the same
				// name.
				return m_STAInvoker.Call( new STAInvoker.STACallWrapper<bool,string>( ((IMAJunctionSurfaceConditionMap)this).AddAlias ), PropertyName );
			}
			else
			{
				using ( AutomationFlag flag = new AutomationFlag( true ) )
				{
					if ( IsValid )
					{
                        return ( ( IBaseAliasElementInternal )this ).AddAlias( PropertyName );
					}
					throw new COMException( "Object is invalid." );
				}
			}
        }

        #endregion IBaseAliasElementInternal interface implementation

  
        /// <summary>
        /// Returns the instance created in the constructor with no invoker dispatch, flag or
        /// validity check, so it stays readable after DisableElement.
        /// </summary>
        public IJunctionReferencePointSurfaceInternal ReferencePoint
        {
            get 
            {
                return referencePointAutomation; 
            }
        }

        #endregion Working methods
	}
}
