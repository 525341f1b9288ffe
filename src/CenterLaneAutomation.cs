/*
 * Exposes a road's center lane to COM automation clients through IMACenterLane. Off the STA
 * thread, each public member re-enters itself on the STA thread through the invoker. On the STA
 * thread it opens an AutomationFlag scope and throws a COMException if the element has been
 * invalidated. Otherwise it forwards to the IBasicLaneInternal, ICenterLaneInternal or
 * IBaseAliasElementInternal member. The two line-property wrappers are created once in the
 * constructor and handed out by LeftLine and RightLine, and DisableElement invalidates them
 * together with this object.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Runtime.InteropServices;
using static torneTec.Common.Automation.STAInvoker;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents a center lane of a road.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMACenterLane))]
    public class CenterLaneAutomation : BasicLaneAutomation, IMACenterLane, ICenterLaneInternal, IBaseAliasElementInternal, IBasicLaneInternal
    {
        /// <summary>
        /// This class's own invoker, created in the constructor and used by every IMACenterLane
        /// member below.
        /// </summary>
        private STAInvoker m_STAInvoker;

        private CenterLane encapsulatedObject;

        private LinePropertyAutomation leftLineAutomation;

        private LinePropertyAutomation rightLineAutomation;

        /// <summary>
        /// The base constructor runs first. The left and right line wrappers are then built from
        /// the lines the lane has at this point, so every later LeftLine or RightLine read returns
        /// the same wrapper instance. A null lane fails here at the latest, with a
        /// NullReferenceException when LeftLine is read.
        /// </summary>
        public CenterLaneAutomation(CenterLane centerLane)
            : base(centerLane)
        {
            m_STAInvoker = new STAInvoker();
            encapsulatedObject = centerLane;
            leftLineAutomation = new LinePropertyAutomation(centerLane.LeftLine);
            rightLineAutomation = new LinePropertyAutomation(centerLane.RightLine);
        }

        #region IMACenterLane implementation
        bool IMACenterLane.IsDrivable
        {
            get
            {
                // Off the STA thread the getter re-runs itself on the STA thread through the
                // invoker and returns that result.
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<bool> staCall = new(() => ((IMACenterLane)this).IsDrivable);
                    return m_STAInvoker.Call<bool>(staCall);
                }

                // The using block keeps the AutomationFlag for the validity check and the
                // forwarded read; an invalid lane throws a COMException instead of touching the
                // lane.
                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        return ((IBasicLaneInternal)this).IsDrivable;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // The setter is marshalled the same way, passing value as the lambda argument; the
                // return stops the caller's thread from also writing the property.
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapperVoid<bool> staCall = new((isdrivable) => ((IMACenterLane)this).IsDrivable = isdrivable);
                    m_STAInvoker.Call(staCall, value);
                    return;
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        ((IBasicLaneInternal)this).IsDrivable = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Read-only for COM clients; no setter is exposed here.
        /// </summary>
        int IMACenterLane.LaneIndex
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<int> staCall = new(() => ((IMACenterLane)this).LaneIndex);
                    return m_STAInvoker.Call<int>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        return ((IBasicLaneInternal)this).LaneIndex;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }


        IMALineProperty IMACenterLane.LeftLine
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMALineProperty> staCall = new STACallWrapper<IMALineProperty>(() => ((IMACenterLane)this).LeftLine);
                    return m_STAInvoker.Call<IMALineProperty>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        // The internal property is typed ILinePropertyInternal, so this explicit
                        // cast to the COM interface throws InvalidCastException if the stored
                        // wrapper does not implement IMALineProperty.
                        return (IMALineProperty)((ICenterLaneInternal)this).LeftLine;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }


        IMALaneLinks IMACenterLane.PredecessorLaneLinks
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMALaneLinks> staCall = new STACallWrapper<IMALaneLinks>(() => ((IMACenterLane)this).PredecessorLaneLinks);
                    return m_STAInvoker.Call<IMALaneLinks>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        // Lane links come from the internal interface and are cast to IMALaneLinks
                        // the same way; the predecessor and successor getters share this pattern.
                        return (IMALaneLinks)((IBasicLaneInternal)this).PredecessorLaneLinks;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        IMALineProperty IMACenterLane.RightLine
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMALineProperty> staCall = new STACallWrapper<IMALineProperty>(() => ((IMACenterLane)this).RightLine);
                    return m_STAInvoker.Call<IMALineProperty>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        return (IMALineProperty)((ICenterLaneInternal)this).RightLine;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        IMALaneLinks IMACenterLane.SuccessorLaneLinks
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMALaneLinks> staCall = new STACallWrapper<IMALaneLinks>(() => ((IMACenterLane)this).SuccessorLaneLinks);
                    return m_STAInvoker.Call<IMALaneLinks>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        return (IMALaneLinks)((IBasicLaneInternal)this).SuccessorLaneLinks;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }


        IMALaneV2XProperties IMACenterLane.V2X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMALaneV2XProperties> staCall = new STACallWrapper<IMALaneV2XProperties>(() => ((IMACenterLane)this).V2X);
                    return m_STAInvoker.Call<IMALaneV2XProperties>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        // V2X properties are also forwarded through IBasicLaneInternal and cast to
                        // the COM interface type.
                        return (IMALaneV2XProperties)((IBasicLaneInternal)this).V2X;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        double IMACenterLane.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<double> staCall = new(() => ((IMACenterLane)this).Width);
                    return m_STAInvoker.Call<double>(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        return ((IBasicLaneInternal)this).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Width writes are marshalled like IsDrivable writes. No range check is done
                    // here, so any double, including zero or a negative value, reaches the
                    // internal setter.
                    STACallWrapperVoid<double> staCall = new STACallWrapperVoid<double>((double width) => ((IMACenterLane)this).Width = width);
                    m_STAInvoker.Call(staCall, value);
                    return;
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        ((IBasicLaneInternal)this).Width = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }



        /// <summary>
        /// Registers an alias for the named property through IBaseAliasElementInternal and returns
        /// its bool result; the name is passed on unchanged.
        /// </summary>
        bool IMACenterLane.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapper<bool, string> staCall = new STACallWrapper<bool, string>(((IMACenterLane)this).AddAlias);
                return m_STAInvoker.Call(staCall, PropertyName);
            }

            using (AutomationFlag flag = new(true))
            {
                if (IsValid)
                {
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Removes all lane links of this lane. With no return value, the void wrapper is used for
        /// marshalling, and the if/else gives the same throw-on-invalid behaviour as the other
        /// members.
        /// </summary>
        void IMACenterLane.RemoveAllLaneLinks()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapperVoid staCall = new(((IMACenterLane)this).RemoveAllLaneLinks);
                m_STAInvoker.Call(staCall);
                return;
            }

            using (AutomationFlag flag = new(true))
            {
                if (IsValid)
                {
                    ((IBasicLaneInternal)this).RemoveAllLaneLinks();
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }
        #endregion


        /// <summary>
        /// Invalidates both line wrappers so COM clients still holding them see the invalid state,
        /// drops the lane reference, and then lets the base class finish disabling this element.
        /// </summary>
        protected override void DisableElement()
        {
            leftLineAutomation.IsValid = false;
            rightLineAutomation.IsValid = false;

            encapsulatedObject = null;

            base.DisableElement();
        }

        #region Internal interface implementation
        /// <summary>
        /// The internal accessors return the constructor's wrapper fields directly, with no
        /// marshalling and no validity check.
        /// </summary>
        public ILinePropertyInternal LeftLine
        {
            get
            {
                return leftLineAutomation;
            }
        }

        public ILinePropertyInternal RightLine
        {
            get
            {
                return rightLineAutomation;
            }
        }
        #endregion
        /// <summary>
        /// The override adds the DataPropertyName attribute with the name Width; reads and writes
        /// go straight to the base implementation.
        /// </summary>
        [DataPropertyName(nameof(Width))]
        public override double Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }
    }
}
