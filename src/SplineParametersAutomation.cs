/*
 * Groups the X and Y views of one Spline for automation. The constructor builds two
 * SplineParameterAutomation wrappers over the same spline, one with useX true and one with false.
 * The explicit IMASplineParameters members marshal through the STAInvoker when required, reject an
 * invalid object with COMException, and return those wrappers. DisableElement invalidates both
 * children along with clearing this object's spline reference.
 */
using System;
using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <exclude/>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMASplineParameters))]
    public class SplineParametersAutomation : ValidElement, IMASplineParameters, ISplineParametersInternal
    {
        private STAInvoker m_STAInvoker = new STAInvoker(); 

        /// <summary>
        /// Held only so DisableElement can clear it; reads and writes go through the two child
        /// wrappers.
        /// </summary>
        private Spline encapsulatedObject;
        private SplineParameterAutomation splineParameterX;
        private SplineParameterAutomation splineParameterY;


        /// <summary>
        /// This constructor passes nothing to its ValidElement base, and the null check runs before
        /// either child is created.
        /// </summary>
        public SplineParametersAutomation(Spline spline)
        {
            if (null == spline)
            {
                throw new ArgumentNullException("spline");
            }

            this.encapsulatedObject = spline;
            // Both children wrap the same spline object and differ only in the component flag.
            this.splineParameterX = new SplineParameterAutomation(this.encapsulatedObject, true);
            this.splineParameterY = new SplineParameterAutomation(this.encapsulatedObject, false);
        }

        /// <exclude />
        protected override void DisableElement()
        {
            // The children are marked invalid so their IsValid-guarded members raise COMException
            // rather than using the spline that is cleared next.
            this.splineParameterX.IsValid = false;
            this.splineParameterY.IsValid = false;
            this.encapsulatedObject = null;
        }

        /// <summary>
        /// Returns the spline parameters of the x-component of a <see cref="SplineSegmentAutomation"/> object.
        /// </summary>
        public ISplineParameterInternal X
        {
            // Hands out the child as its internal interface; the same object also implements
            // IMASplineParameter, which the COM member relies on.
            get
            {
                return this.splineParameterX;
            }
        }

        /// <summary>
        /// Returns the spline parameters of the y-component of a <see cref="SplineSegmentAutomation"/> object.
        /// </summary>
        public ISplineParameterInternal Y
        {
            get
            {
                return this.splineParameterY;
            }
        }

        IMASplineParameter IMASplineParameters.X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMASplineParameter> call = () => ((IMASplineParameters)this).X;
                    return m_STAInvoker.Call<IMASplineParameter>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    // The cast succeeds because the internal X is the SplineParameterAutomation
                    // built in the constructor, which implements IMASplineParameter.
                    return (IMASplineParameter)((ISplineParametersInternal)this).X;
                }
            }
        }

        IMASplineParameter IMASplineParameters.Y
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<IMASplineParameter> call = () => ((IMASplineParameters)this).Y;
                    return m_STAInvoker.Call<IMASplineParameter>(call);
                }
                using (new AutomationFlag(true))
                {
                    if (!IsValid)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    // Same cast as for X, here on the child built with useX false.
                    return (IMASplineParameter)((ISplineParametersInternal)this).Y;
                }
            }
        }
    }
}
