/*
 * Presents a LateralSlopeHandler's points to COM clients as an indexed, enumerable collection of
 * LateralSlopeAutomation wrappers, with insert, remove, file import and export, and point
 * reduction. The constructor builds the wrapper list from the handler. After that, changes reach
 * the list only as handler CollectionChanged events, which PointsCollectionChanged turns into
 * matching list edits. The COM members follow the same pattern as the point wrapper: hand the call
 * to the STAInvoker if required, otherwise check IsValid inside an AutomationFlag scope and
 * forward to the public internal members. Wrappers dropped from the list are marked invalid, so
 * COM clients still holding them get errors.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// COM clients see this object only through its implemented interfaces, with
    /// IMALateralSlopeProfile as the default one.
    /// </summary>
    [ComVisible( true )]
    [ClassInterface( ClassInterfaceType.None )]
    [ComDefaultInterface( typeof( Automation.IMALateralSlopeProfile ) )]
    public class LateralSlopeProfileAutomation : ValidElement, Automation.IMALateralSlopeProfile, ILateralSlopeProfileInternal
    {
        /// <summary>
        /// All COM members of this profile share this invoker; each point wrapper has its own.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Holds one wrapper per handler point, at the same index; Count, Item, Insert and the
        /// S-based Remove read this list rather than the handler.
        /// </summary>
        private ObservableCollection<LateralSlopeAutomation> lateralSlopeAutomationList;
        /// <summary>
        /// The handler whose points and events this object follows; it is null after
        /// DisableElement.
        /// </summary>
        private LateralSlopeHandler encapsulatedObject;
        #region constructor

        public LateralSlopeProfileAutomation( LateralSlopeHandler handler )
        {
            if ( handler == null )
            {
                throw new ArgumentNullException( "handler" );
            }

            encapsulatedObject = handler;
            // The subscription keeps the list in step from here on; DisableElement removes it
            // again, so a disabled profile no longer reacts to handler changes.
            encapsulatedObject.CollectionChanged += PointsCollectionChanged;
            lateralSlopeAutomationList = new ObservableCollection<LateralSlopeAutomation>();

            // Wrappers are created in the handler's enumeration order, which is the index order
            // the change handler relies on.
            foreach ( var LateralSlope in handler )
            {
                lateralSlopeAutomationList.Add( new LateralSlopeAutomation( LateralSlope ) );
            }
        }

        #endregion constructor

        /// <summary>
        /// Every current wrapper is invalidated first, so COM clients holding a point get errors;
        /// the handler is then unsubscribed and released.
        /// </summary>
        protected override void DisableElement()
        {
            foreach ( LateralSlopeAutomation lateralSlopeAutomation in lateralSlopeAutomationList )
            {
                lateralSlopeAutomation.IsValid = false;
            }
            encapsulatedObject.CollectionChanged -= PointsCollectionChanged;
            encapsulatedObject = null;
        }

        /// <summary>
        /// Turns each handler change into the same change on the wrapper list, and invalidates
        /// every wrapper it drops so that no wrapper outside the list stays valid.
        /// </summary>
        private void PointsCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            int index;

            switch ( e.Action )
            {
                case NotifyCollectionChangedAction.Add:
                    // New wrappers go in one after another from the start index: NewStartingIndex
                    // 2 with two new points puts wrappers at 2 and 3 and pushes the old ones back.
                    index = e.NewStartingIndex;

                    foreach ( LateralSlope LateralSlope in e.NewItems )
                    {
                        lateralSlopeAutomationList.Insert( index, new LateralSlopeAutomation( LateralSlope ) );
                        index++;
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Removal repeats at the same index because each RemoveAt shifts the following
                    // wrappers down: OldStartingIndex 1 with two old items removes what were
                    // positions 1 and 2.
                    index = e.OldStartingIndex;

                    for ( int i = 0; i < e.OldItems.Count; i++ )
                    {
                        lateralSlopeAutomationList[index].IsValid = false;
                        lateralSlopeAutomationList.RemoveAt( index );
                    }
                    break;

                case NotifyCollectionChangedAction.Move:
                    // Only the start indices are used, so a single wrapper moves; it is kept
                    // rather than recreated and stays valid.
                    lateralSlopeAutomationList.Move( e.OldStartingIndex, e.NewStartingIndex );
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Only the first replaced point is handled: the old wrapper at that index is
                    // invalidated and a new one wraps NewItems[0].
                    lateralSlopeAutomationList[e.OldStartingIndex].IsValid = false;
                    lateralSlopeAutomationList[e.OldStartingIndex] = new LateralSlopeAutomation( (LateralSlope)e.NewItems[0] );

                    break;

                case NotifyCollectionChangedAction.Reset:
                    // A reset invalidates every wrapper and rebuilds the list from the handler.
                    for ( int i = 0; i < lateralSlopeAutomationList.Count; i++ )
                    {
                        LateralSlopeAutomation lateralSlopeAutomation = lateralSlopeAutomationList[i];
                        lateralSlopeAutomation.IsValid = false;
                    }

                    // After clearing, the list holds one new wrapper per handler point, in order.
                    lateralSlopeAutomationList.Clear();
                    foreach ( var lateralSlope in encapsulatedObject )
                    {
                        lateralSlopeAutomationList.Add( new LateralSlopeAutomation( lateralSlope ) );
                    }
                    break;
            }
        }

        #region Automation.IMALateralSlopeProfile Members

        /// <summary>
        /// Count and every COM member below take the same steps. When the invoker reports
        /// InvokeRequired, the same member is called again through it with the same arguments.
        /// Otherwise, under an AutomationFlag scope, an invalid profile answers with a COMException
        /// and a valid one forwards to the public member.
        /// </summary>
        int Automation.IMALateralSlopeProfile.Count
        {
            get
            {
                if ( m_STAInvoker.InvokeRequired )
                {
                    STAInvoker.STACallWrapper<int> staCallWrapper = new STAInvoker.STACallWrapper<int>( () => ( (Automation.IMALateralSlopeProfile)this ).Count );

                    return m_STAInvoker.Call<int>( staCallWrapper );
                }

                using ( new AutomationFlag( true ) )
                {
                    if ( IsValid )
                    {
                        return ( (ILateralSlopeProfileInternal)this ).Count;
                    }
                    else
                    {
                        throw new COMException( "Object is invalid." );
                    }
                }
            }
        }

        bool Automation.IMALateralSlopeProfile.ExportProfile( string FilePath )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<bool, string> staCallWrapper = new STAInvoker.STACallWrapper<bool, string>( ( (Automation.IMALateralSlopeProfile)this ).ExportProfile );

                return m_STAInvoker.Call<bool, string>( staCallWrapper, FilePath );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return ( (ILateralSlopeProfileInternal)this ).ExportProfile( FilePath );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        /// <summary>
        /// The enumerator comes from the public GetEnumerator, so it walks the wrappers, not the
        /// handler's points.
        /// </summary>
        IEnumerator Automation.IMALateralSlopeProfile.GetEnumerator()
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<IEnumerator> staCallWrapper = new STAInvoker.STACallWrapper<IEnumerator>( ( (Automation.IMALateralSlopeProfile)this ).GetEnumerator );

                return m_STAInvoker.Call<IEnumerator>( staCallWrapper );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return ( (ILateralSlopeProfileInternal)this ).GetEnumerator();
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        bool Automation.IMALateralSlopeProfile.ImportProfile( string FilePath )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<bool, string> staCallWrapper = new STAInvoker.STACallWrapper<bool, string>( ( (Automation.IMALateralSlopeProfile)this ).ImportProfile );

                return m_STAInvoker.Call<bool, string>( staCallWrapper, FilePath );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return ( (ILateralSlopeProfileInternal)this ).ImportProfile( FilePath );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        /// <summary>
        /// The cast to IMALateralSlopePoint holds because the internal Insert returns an entry of
        /// the wrapper list, and every entry is a LateralSlopeAutomation, which implements that
        /// interface.
        /// </summary>
        Automation.IMALateralSlopePoint Automation.IMALateralSlopeProfile.Insert( double S, double Slope )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<Automation.IMALateralSlopePoint, double, double> staCallWrapper = new STAInvoker.STACallWrapper<Automation.IMALateralSlopePoint, double, double>( ( (Automation.IMALateralSlopeProfile)this ).Insert );

                return m_STAInvoker.Call<Automation.IMALateralSlopePoint, double, double>( staCallWrapper, S, Slope );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return (Automation.IMALateralSlopePoint)( (ILateralSlopeProfileInternal)this ).Insert( S, Slope );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        /// <summary>
        /// The result is cast the same way, since Item also returns wrapper list entries.
        /// </summary>
        Automation.IMALateralSlopePoint Automation.IMALateralSlopeProfile.Item( object Variable )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<Automation.IMALateralSlopePoint, object> staCallWrapper = new STAInvoker.STACallWrapper<Automation.IMALateralSlopePoint, object>( ( (Automation.IMALateralSlopeProfile)this ).Item );

                return m_STAInvoker.Call<Automation.IMALateralSlopePoint, object>( staCallWrapper, Variable );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return (Automation.IMALateralSlopePoint)( (ILateralSlopeProfileInternal)this ).Item( Variable );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        bool Automation.IMALateralSlopeProfile.ReduceNumberOfPoints( double Tolerance )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<bool, double> staCallWrapper = new STAInvoker.STACallWrapper<bool, double>( ( (Automation.IMALateralSlopeProfile)this ).ReduceNumberOfPoints );

                return m_STAInvoker.Call<bool, double>( staCallWrapper, Tolerance );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return ( (ILateralSlopeProfileInternal)this ).ReduceNumberOfPoints( Tolerance );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        bool Automation.IMALateralSlopeProfile.Remove( object Value )
        {
            if ( m_STAInvoker.InvokeRequired )
            {
                STAInvoker.STACallWrapper<bool, object> staCallWrapper = new STAInvoker.STACallWrapper<bool, object>( ( (Automation.IMALateralSlopeProfile)this ).Remove );

                return m_STAInvoker.Call<bool, object>( staCallWrapper, Value );
            }

            using ( new AutomationFlag( true ) )
            {
                if ( IsValid )
                {
                    return ( (ILateralSlopeProfileInternal)this ).Remove( Value );
                }
                else
                {
                    throw new COMException( "Object is invalid." );
                }
            }
        }

        #endregion Automation.IMALateralSlopeProfile Members

        #region ILateralSlopeProfileInternal Members

        /// <summary>
        /// Counts wrappers; this matches the handler's count as long as every handler change has
        /// arrived as an event.
        /// </summary>
        public int Count
        {
            get
            {
                return lateralSlopeAutomationList.Count;
            }
        }

        public IEnumerator GetEnumerator()
        {
            // The list's enumerator is passed to GenericEnumeratorWrapper, and that wrapper is
            // returned to callers.
            return new GenericEnumeratorWrapper( lateralSlopeAutomationList.GetEnumerator() );
        }

        /// <summary>
        /// Accepts an int or a double index and returns the wrapper at that position. The cast
        /// truncates a double toward zero, so 2.7 selects index 2, -0.5 becomes 0 and is accepted,
        /// and -1.0 stays -1 and is rejected. Any other type, including null, and any index outside
        /// 0 to Count - 1 throws ArgumentOutOfRangeException.
        /// </summary>
        public ILateralSlopePointInternal Item( object Variable )
        {
            if ( Variable is int )
            {
                int index = (int)Variable;

                if ( index < 0 || index >= lateralSlopeAutomationList.Count )
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                return lateralSlopeAutomationList[index];
            }
            else if ( Variable is double )
            {
                int index = (int)(double)Variable;

                if ( index < 0 || index >= lateralSlopeAutomationList.Count )
                {
                    throw new System.ArgumentOutOfRangeException();
                }

                return lateralSlopeAutomationList[index];
            }

            throw new System.ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Removes either one given wrapper's point or all points at a given S. For a wrapper, its
        /// point goes to the handler's RemoveItems, and the handler is then searched for it; if the
        /// point is still there, ArgumentOutOfRangeException is thrown, otherwise the result is
        /// true. Any other argument type returns false.
        /// </summary>
        public bool Remove( object Value )
        {
            if ( Value is LateralSlopeAutomation )
            {
                System.Collections.Generic.List<LateralSlope> itemsToRemove = new System.Collections.Generic.List<LateralSlope>();

                itemsToRemove.Add( ( (LateralSlopeAutomation)Value ).EncapsulatedObject );
                encapsulatedObject.RemoveItems( itemsToRemove );

                foreach ( LateralSlope lateralSlope in encapsulatedObject )
                {
                    if ( lateralSlope == ( (LateralSlopeAutomation)Value ).EncapsulatedObject )
                    {
                        throw new System.ArgumentOutOfRangeException();
                    }
                }

                return true;
            }
            else if ( Value is double )
            {
                double tmpS = (double)Value;
                System.Collections.Generic.List<LateralSlope> itemsToRemove = new System.Collections.Generic.List<LateralSlope>();

                foreach ( LateralSlopeAutomation lateralSlopeAutomation in lateralSlopeAutomationList )
                {
                    // Every wrapper whose S lies within MinimalDoubleValue of the request is
                    // collected, so several points that close together are removed in one call; if
                    // none is found, false is returned without calling the handler.
                    if ( Math.Abs( tmpS - lateralSlopeAutomation.S ) < DefaultValue.Instance.GeneralSettings.MinimalDoubleValue )
                    {
                        itemsToRemove.Add( lateralSlopeAutomation.EncapsulatedObject );
                    }
                }

                if ( itemsToRemove.Count > 0 )
                {
                    encapsulatedObject.RemoveItems( itemsToRemove );

                    foreach ( LateralSlope lateralSlope in encapsulatedObject )
                    {
                        // Only the first collected point is checked afterwards; if it is still in
                        // the handler, the removal counts as failed and throws.
                        if ( lateralSlope == itemsToRemove[0] )
                        {
                            throw new System.ArgumentOutOfRangeException();
                        }
                    }

                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Builds a new model point from S and Slope, adds it to the handler and returns its
        /// wrapper. The wrapper list grows only in the constructor and PointsCollectionChanged, so
        /// the search finds the point only if the handler raised an Add or Reset event during Add.
        /// Otherwise the point stays in the handler and ArgumentOutOfRangeException is thrown.
        /// </summary>
        public ILateralSlopePointInternal Insert( double S, double Slope )
        {
            LateralSlope newPoint = new LateralSlope();
            newPoint.S = S;
            // Slope is stored as the point's Angle, the same property the point wrapper exposes as
            // LateralSlope.
            newPoint.Angle = Slope;

            LateralSlope item = newPoint;
            encapsulatedObject.Add( item );

            foreach ( LateralSlopeAutomation lateralSlope in lateralSlopeAutomationList )
            {
                if ( lateralSlope.EncapsulatedObject == item )
                {
                    return lateralSlope;
                }
            }

            throw new System.ArgumentOutOfRangeException( "Could not insert lateral slope point." );
        }

        public bool ImportProfile( string FilePath )
        {
            // The result of the import comes from the handler. Any point changes it makes arrive
            // through the change events, and a reset rebuilds all wrappers.
            return encapsulatedObject.ImportMATFile( FilePath );
        }

        /// <summary>
        /// The handler's result is passed back as is; this method does not touch the wrapper list.
        /// </summary>
        public bool ExportProfile( string FilePath )
        {
            return encapsulatedObject.ExportMATFile( FilePath );
        }

        /// <summary>
        /// Reports whether the handler's point count changed: 10 points before and 7 after gives
        /// true, while an unchanged count gives false even if point values moved. The 0.01 default
        /// applies only to direct callers, because the COM member always passes its own Tolerance.
        /// </summary>
        public bool ReduceNumberOfPoints( double tolerance = 0.01 )
        {
            int countTempBeforeOperation = encapsulatedObject.Count;
            encapsulatedObject.ReduceNumberOfPoints( tolerance );
            int countTempAfterOperation = encapsulatedObject.Count;

            if ( countTempBeforeOperation != countTempAfterOperation )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion ILateralSlopeProfileInternal Members
    }
}
