/*
 * Lets automation clients read and write a map point's two coordinates as S and D. S reads and
 * writes the point's X and D its Y, each through a cast of the stored MapPoint to Point. The
 * explicit IMAReferencePoint accessors redispatch through the invoker when needed, or else run
 * under an AutomationFlag, check IsValid and forward through the internal interface to the public
 * S and D. Values are stored without any range check.
 */
using System;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Data;
using System.Runtime.InteropServices;
using Internal = torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Wrapper class containing automation information for reference points.
    /// </summary>
    [ComDefaultInterface(typeof(IMAReferencePoint))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ReferencePointAutomation : ValidElement, Internal.IReferencePointInternal, Internal.IRoadReferencePointBasicInternal, IMAReferencePoint
    {
        /// <summary>
        /// Set once by the constructor and never null afterwards.
        /// </summary>
        private MapPoint m_MapPoint;

        /// <summary>
        /// The lateral component of the reference point.
        /// </summary>
        public double D 
        {
            // D is the lateral value and is stored as the point's Y coordinate.
            get { return ((Point)m_MapPoint).Y; }
            set { ((Point)m_MapPoint).Y = value; }
        }

        /// <summary>
        /// The longitudinal component of the reference point.
        /// </summary>
        public double S 
        {
            // S is the longitudinal value and is stored as the point's X coordinate.
            get { return ((Point)m_MapPoint).X; }
            set { ((Point)m_MapPoint).X = value; }
        }

        #region IMAReferencePoint
        /// <summary>
        /// One invoker per instance, used by every COM accessor below.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The getter redispatches itself by name when InvokeRequired is true, and otherwise reads
        /// the public S; if the object is no longer valid it throws COMException.
        /// </summary>
        double IMAReferencePoint.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> func =
                            (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMAReferencePoint.get_S");
                    return m_STAInvoker.Call<double>(func);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((Internal.IReferencePointInternal)this).S;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }

            // Setters use the void wrapper type and pass value on to the redispatched call.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name string has to match this exact explicit setter, or CreateDelegate
                    // throws ArgumentException.
                    STAInvoker.STACallWrapperVoid<double> func =
                            (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMAReferencePoint.set_S");
                    m_STAInvoker.Call(func, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((Internal.IReferencePointInternal)this).S = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as S, forwarding to the public D, which reads and writes Y.
        /// </summary>
        double IMAReferencePoint.D
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> func =
                            (STAInvoker.STACallWrapper<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMAReferencePoint.get_D");
                    return m_STAInvoker.Call<double>(func);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((Internal.IReferencePointInternal)this).D;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> func =
                            (STAInvoker.STACallWrapperVoid<double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<double>), this, 
                            "torneTec.ModelDesk.RoadGenerator.Automation.IMAReferencePoint.set_D");
                    m_STAInvoker.Call(func, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((Internal.IReferencePointInternal)this).D = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates a new wrapper for a reference point to with automation capabilities.
        /// </summary>
        /// <param name="MapPoint">A reference point containing the values to wrap up.</param>
        /// <exception cref="System.ArgumentNullException">If no reference point was passed an exception is thrown.</exception>
        public ReferencePointAutomation(MapPoint MapPoint)
        {
            // Rejecting null here lets S and D use the field without a null check.
            if (MapPoint == null)
                throw new System.ArgumentNullException("MapPoint");

            m_MapPoint = MapPoint;
        }


        /// <summary>
        /// Sets the wrapper to an invalid condition.
        /// </summary>
        protected override void DisableElement()
        {
        }
    }
}
