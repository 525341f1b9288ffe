/*
 * Wraps one LateralSlope point from the road model for COM clients, exposing its S position,
 * gradient and angle along with alias registration. Each COM member first asks the STAInvoker
 * whether the call has to be handed to another thread and, if so, calls itself again through it.
 * Otherwise it runs inside an AutomationFlag scope, fails once the wrapper is invalid, and
 * forwards to the matching public member of the internal interface. Those public members read and
 * write the wrapped LateralSlope directly and, after every write, check that the model kept the
 * value.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With no class interface generated, COM clients reach the object only through the interfaces
    /// it implements, and IMALateralSlopePoint is the default one.
    /// </summary>
    [ComVisible( true )]
    [ClassInterface( ClassInterfaceType.None )]
    [ComDefaultInterface( typeof( Automation.IMALateralSlopePoint ) )]
    public class LateralSlopeAutomation : AliasElement, Automation.IMALateralSlopePoint, ILateralSlopePointInternal
    {
        /// <summary>
        /// Each wrapper has its own invoker, and every COM member consults it before touching the
        /// model.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Until DisableElement clears it, EncapsulatedObject is the point passed here; a null
        /// point ends construction with ArgumentNullException.
        /// </summary>
        public LateralSlopeAutomation( LateralSlope lateralSlope )
            : base( lateralSlope )
        {
            if ( lateralSlope == null )
            {
                throw new ArgumentNullException( "lateralSlope" );
            }
            EncapsulatedObject = lateralSlope;
        }

        public LateralSlope EncapsulatedObject
        {
            get; private set;
        }

        /// <summary>
        /// Once the reference is cleared, the internal members have no model to reach, and they do
        /// not check IsValid themselves, so only the COM members guard against use after this.
        /// </summary>
        protected override void DisableElement()
        {
            EncapsulatedObject = null;
            base.DisableElement();
        }

        #region IMALateralSlopePoint Members

        double Automation.IMALateralSlopePoint.Gradient
        {
            get
            {
                // When InvokeRequired is true, the lambda calls this same interface getter again
                // through the invoker and its result is returned; otherwise the direct path below
                // reads the value.
                if ( m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>( () => ( (Automation.IMALateralSlopePoint)this ).Gradient );

                    return m_STAInvoker.Call<double>( staCallWrapper );
                }

                // The flag lives only for the using block, so its scope also ends when the
                // COMException below is thrown.
                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        return ( (ILateralSlopePointInternal)this ).Gradient;
                    }
                    else
                    {
                        // A wrapper invalidated by DisableElement or by the owning profile answers
                        // every read and write with this COMException.
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
            set
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    // The value travels as the wrapper's argument, so the setter runs again
                    // through the invoker with the same number; the return keeps this call from
                    // also writing directly.
                    STAInvoker.STACallWrapperVoid<double> staCallWrapper = new STAInvoker.STACallWrapperVoid<double>( newValue => ( (Automation.IMALateralSlopePoint)this ).Gradient = newValue );

                    m_STAInvoker.Call( staCallWrapper, value );
                    return;
                }

                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        ( (ILateralSlopePointInternal)this ).Gradient = value;
                    }
                    else
                    {
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        /// <summary>
        /// Exposed to COM as LateralSlope, but backed by the model point's Angle through the
        /// internal LateralSlope property.
        /// </summary>
        double Automation.IMALateralSlopePoint.LateralSlope
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>( () => ( (Automation.IMALateralSlopePoint)this ).LateralSlope );

                    return m_STAInvoker.Call<double>( staCallWrapper );
                }

                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        return ( (ILateralSlopePointInternal)this ).LateralSlope;
                    }
                    else
                    {
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
            set
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapperVoid<double> staCallWrapper = new STAInvoker.STACallWrapperVoid<double>( newValue => ( (Automation.IMALateralSlopePoint)this ).LateralSlope = newValue );

                    m_STAInvoker.Call( staCallWrapper, value );
                    return;
                }

                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        ( (ILateralSlopePointInternal)this ).LateralSlope = value;
                    }
                    else
                    {
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        /// <summary>
        /// S takes the same invoker, flag and validity path as Gradient.
        /// </summary>
        double Automation.IMALateralSlopePoint.S
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<double> staCallWrapper = new STAInvoker.STACallWrapper<double>( () => ( (Automation.IMALateralSlopePoint)this ).S );

                    return m_STAInvoker.Call<double>( staCallWrapper );
                }

                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        return ( (ILateralSlopePointInternal)this ).S;
                    }
                    else
                    {
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
            set
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapperVoid<double> staCallWrapper = new STAInvoker.STACallWrapperVoid<double>( newValue => ( (Automation.IMALateralSlopePoint)this ).S = newValue );

                    m_STAInvoker.Call( staCallWrapper, value );
                    return;
                }

                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        ( (ILateralSlopePointInternal)this ).S = value;
                    }
                    else
                    {
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        /// <summary>
        /// The method group is wrapped so the invoker passes PropertyName through; the work goes to
        /// the IBaseAliasElementInternal implementation reached by the cast, and its bool result is
        /// returned unchanged.
        /// </summary>
        bool Automation.IMALateralSlopePoint.AddAlias( string PropertyName )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<bool, string> staCallWrapper = new STAInvoker.STACallWrapper<bool, string>( ( (Automation.IMALateralSlopePoint)this ).AddAlias );

                return m_STAInvoker.Call<bool, string>( staCallWrapper, PropertyName );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return ( (IBaseAliasElementInternal)this ).AddAlias( PropertyName );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }
        #endregion IMALateralSlopePoint Members

        #region ILateralSlopePointInternal Member
        /// <summary>
        /// The internal members act on the model directly, with no thread or validity checks; each
        /// attribute names the model property the member maps to.
        /// </summary>
        [DataPropertyName( "Gradient" )]
        public double Gradient
        {
            get
            {
                return EncapsulatedObject.Gradient;
            }
            set
            {
                EncapsulatedObject.Gradient = value;

                // The value is read back after the write: if the model stores something that
                // differs from the request by more than MinimalDoubleValue, for example 2.0 kept
                // when 5.0 was asked, the difference of 3.0 triggers the exception, and this code
                // does not undo what the model stored.
                if ( Math.Abs( EncapsulatedObject.Gradient - value ) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue )
                {
                    throw new ArgumentOutOfRangeException( "Gradient out of range." );
                }
            }
        }

        [DataPropertyName( "S" )]
        public double S
        {
            get
            {
                return EncapsulatedObject.S;
            }
            set
            {
                EncapsulatedObject.S = value;

                // This is the same read-back check as for Gradient, here applied to S.
                if ( Math.Abs( EncapsulatedObject.S - value ) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue )
                {
                    throw new ArgumentOutOfRangeException( "S out of range." );
                }
            }
        }

        /// <summary>
        /// The property is named LateralSlope on this class but stored as the model's Angle, which
        /// the attribute records.
        /// </summary>
        [DataPropertyName( "Angle" )]
        public double LateralSlope
        {
            get
            {
                return EncapsulatedObject.Angle;
            }
            set
            {
                EncapsulatedObject.Angle = value;

                // The read-back compares against Angle, so any change the model makes to the
                // stored angle beyond the tolerance surfaces as an exception.
                if ( Math.Abs( EncapsulatedObject.Angle - value ) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue )
                {
                    throw new ArgumentOutOfRangeException( "Slope out of range." );
                }
            }
        }

        #endregion ILateralSlopePointInternal Member
    }
}
