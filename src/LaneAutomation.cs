/*
 * Exposes a road lane to COM automation clients through IMALane and forwards each member to the
 * lane's internal interfaces. Every member follows one pattern. When m_STAInvoker reports that the
 * call must be marshalled, it wraps a delegate that re-enters the same explicit IMALane member and
 * runs it through the invoker. Otherwise it opens an AutomationFlag scope, checks IsValid, and
 * either forwards to IBasicLaneInternal, ILaneInternal or IBaseAliasElementInternal or throws
 * COMException. The constructor wraps the lane's outer line once, and DisableElement invalidates
 * that wrapper and drops the lane.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using ROADDATA = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// ClassInterfaceType.None together with ComDefaultInterface means COM clients get no generated
    /// class interface and see IMALane as the default interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMALane))]
    [ComVisible(true)]
    public class LaneAutomation : BasicLaneAutomation, IMALane, ILaneInternal, IBaseAliasElementInternal, IBasicLaneInternal
    {
        #region Fields

        /// <summary>
        /// Created per instance in the constructor; every IMALane member asks it whether the call
        /// must be marshalled and, if so, uses it to make the call.
        /// </summary>
        private STAInvoker m_STAInvoker;
        
        /// <summary>
        /// Built once in the constructor from lane.OuterLine, so every read of OuterLine returns
        /// this same wrapper object; DisableElement marks it invalid.
        /// </summary>
        private LinePropertyAutomation outerLine;

        #endregion

        #region predefined Properties

        #region IMALane.IsDrivable

        bool IMALane.IsDrivable
        {
            get
            {
                // The wrapper reads this same explicit property again, so the direct branch below
                // runs only when InvokeRequired is false.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(() => ((IMALane)this).IsDrivable);
                    return m_STAInvoker.Call<bool>(callWrapper);
                }
                else
                {
                    // The flag scope is opened before the validity check, and the using block
                    // disposes it even when the COMException below is thrown.
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // The cast to IBasicLaneInternal reaches that interface's member;
                            // reading ((IMALane)this).IsDrivable here would call this property
                            // again.
                            return ((IBasicLaneInternal)this).IsDrivable;
                        }
                        else
                        {
                            // COM clients receive this as a failed call that carries the message,
                            // instead of a value from a lane that is no longer valid.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter's wrapper takes the new value as a parameter, and Call passes
                    // value to it, so nothing is captured from this scope.
                    STAInvoker.STACallWrapperVoid<bool> callWrapper = new STAInvoker.STACallWrapperVoid<bool>(v => ((IMALane)this).IsDrivable = v);
                    m_STAInvoker.Call<bool>(callWrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBasicLaneInternal)this).IsDrivable = value;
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

        #region IMALane.LaneIndex

        /// <summary>
        /// Read-only on the automation interface; the index can only be changed through other code.
        /// </summary>
        int IMALane.LaneIndex
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> callWrapper = new STAInvoker.STACallWrapper<int>(() => ((IMALane)this).LaneIndex);

                    return m_STAInvoker.Call<int>(callWrapper);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBasicLaneInternal)this).LaneIndex;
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


        #region IMALane.OuterLine

        IMALineProperty IMALane.OuterLine
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMALineProperty> callWrapper = new STAInvoker.STACallWrapper<IMALineProperty>(() => ((IMALane)this).OuterLine);
                    return m_STAInvoker.Call<IMALineProperty>(callWrapper);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // ILaneInternal.OuterLine resolves to the public OuterLine property
                            // below, which returns the cached outerLine wrapper; the cast throws
                            // InvalidCastException if that wrapper does not implement
                            // IMALineProperty.
                            return (IMALineProperty)((ILaneInternal)this).OuterLine;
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

        #region IMALane.PredecessorLaneLinks

        IMALaneLinks IMALane.PredecessorLaneLinks
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMALaneLinks> callWrapper = new STAInvoker.STACallWrapper<IMALaneLinks>(() => ((IMALane)this).PredecessorLaneLinks);
                    return m_STAInvoker.Call<IMALaneLinks>(callWrapper);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // The internal link collection is cast to the COM interface and
                            // returned, so clients work on that same collection object.
                            return (IMALaneLinks)((IBasicLaneInternal)this).PredecessorLaneLinks;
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
        #region IMALane.SuccessorLaneLinks

        IMALaneLinks IMALane.SuccessorLaneLinks
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMALaneLinks> callWrapper = new STAInvoker.STACallWrapper<IMALaneLinks>(() => ((IMALane)this).SuccessorLaneLinks);
                    return m_STAInvoker.Call<IMALaneLinks>(callWrapper);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // Mirrors PredecessorLaneLinks but reads the successor side; the same
                            // validity rule applies.
                            return (IMALaneLinks)((IBasicLaneInternal)this).SuccessorLaneLinks;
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

        #region IMALane.V2X

        IMALaneV2XProperties IMALane.V2X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMALaneV2XProperties> callWrapper = new STAInvoker.STACallWrapper<IMALaneV2XProperties>(() => ((IMALane)this).V2X);
                    return m_STAInvoker.Call<IMALaneV2XProperties>(callWrapper);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            // The internal V2X object is returned through an explicit cast to the
                            // COM interface, so a type mismatch surfaces as InvalidCastException.
                            return (IMALaneV2XProperties)((IBasicLaneInternal)this).V2X;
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

        #region IMALane.Width

        double IMALane.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> callWrapper = new STAInvoker.STACallWrapper<double>(() => ((IMALane)this).Width);
                    return m_STAInvoker.Call<double>(callWrapper);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            return ((IBasicLaneInternal)this).Width;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same marshalling pattern as the IsDrivable setter; the double value travels
                    // as the wrapper's argument.
                    STAInvoker.STACallWrapperVoid<double> callWrapper = new STAInvoker.STACallWrapperVoid<double>(v => ((IMALane)this).Width = v);
                    m_STAInvoker.Call<double>(callWrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (this.IsValid)
                        {
                            ((IBasicLaneInternal)this).Width = value;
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

        #endregion


        #region IMALane Methods

        bool IMALane.AddAlias(string PropertyName)
        {

            if (m_STAInvoker.InvokeRequired)
            {
                // A method group is used instead of a lambda; the invoker supplies PropertyName as
                // the argument when the call runs.
                STAInvoker.STACallWrapper<bool, string> callWrapper = new STAInvoker.STACallWrapper<bool, string>(((IMALane)this).AddAlias);
                return m_STAInvoker.Call<bool, string>(callWrapper, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The bool from the internal alias implementation is returned unchanged to
                        // the COM caller.
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #region IMALane.RemoveAllLaneLinks

        void IMALane.RemoveAllLaneLinks()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The wrapper has no parameters and no result, so Call takes only the wrapper.
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IMALane)this).RemoveAllLaneLinks);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Links are removed only while the lane is valid; on an invalid lane the
                    // exception below is thrown and nothing is removed.
                    if (this.IsValid)
                    {
                        ((IBasicLaneInternal)this).RemoveAllLaneLinks();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion

        #endregion
        
        /// <summary>
        /// The lane passed to the constructor; it is set to null in DisableElement, so code that
        /// reads it must allow for null afterwards.
        /// </summary>
        public torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ILane EncapsulatedObject { get; private set; }

        /// <summary>
        /// base(lane) runs before this body; a null lane fails at the latest when lane.OuterLine is
        /// read for the wrapper.
        /// </summary>
        public LaneAutomation(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.ILane lane)
            : base(lane)
        {
            // The invoker is created before the outer-line wrapper, so it exists before any member
            // can be called on this object.
            m_STAInvoker = new STAInvoker();
            EncapsulatedObject = lane;
            outerLine = new LinePropertyAutomation(lane.OuterLine);
        }

        /// <summary>
        /// The outer-line wrapper is invalidated first, so clients that still hold it get the
        /// invalid-object error instead of reaching the detached lane.
        /// </summary>
        protected override void DisableElement()
        {
            outerLine.IsValid = false;

            // The reference is cleared before base.DisableElement runs, so the base disabling sees
            // EncapsulatedObject already null.
            EncapsulatedObject = null;

            base.DisableElement();
        }

        #region implicit ILaneInternal properties

        /// <summary>
        /// Public implicit implementation of ILaneInternal.OuterLine; unlike IMALane.OuterLine it
        /// does no marshalling or validity check and returns the wrapper even after DisableElement.
        /// </summary>
        public ILinePropertyInternal OuterLine
        {
            get
            {
                return outerLine;
            }
        }
        #endregion
        #region implicit IRoadObjectInternal properties

        /// <summary>
        /// Overrides only to carry the DataPropertyName attribute with the name "Width"; both
        /// accessors forward straight to the base implementation.
        /// </summary>
        [DataPropertyName("Width")]
        public override double Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        #endregion

    }
}
