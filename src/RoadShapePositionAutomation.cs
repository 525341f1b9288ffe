/*
 * Exposes the S and D position of a road shape to COM automation clients on top of
 * ShapePositionBase, which holds the shape as EncapsulatedObject. As in the other wrappers, each
 * IMARoadShapePosition member either hands the per-instance STAInvoker a delegate that calls the
 * same member again, or opens an AutomationFlag scope, checks IsValid and forwards to the public
 * properties or to the base AddAlias. The public properties cast EncapsulatedObject to
 * D4.RoadShape on every access. The S setter writes the new value and then reads it back, and it
 * throws when the shape stored a value that differs from the request by more than the configured
 * minimal double value.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Point = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Point;
using emd = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using D4 = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec;
using torneTec.Common.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

using torneTec.ModelDesk.Shared;
using torneTec.ModelDesk.Shared.Automation.Internal;

#pragma warning disable IDE0022
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Implements the MARoadShapePosition interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMARoadShapePosition))]
    [ComVisible(true)]
    public class RoadShapePositionAutomation : ShapePositionBase, IMARoadShapePosition, IRoadShapePositionInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Invoker checked at the start of every interface member of this instance.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Automation interface declarations

        /// <summary>
        /// Lateral offset for automation clients, forwarded to the public D property and so to the
        /// shape's D.
        /// </summary>
        double IMARoadShapePosition.D
        {
            get
            {
                // When a move is required, the getter re-runs itself through the delegate and
                // returns the invoker's result.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> dlg = delegate()
                    {
                        return ((IMARoadShapePosition)this).D;
                    };
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    // The flag is scoped to this access and released by the using block even if
                    // the COMException is thrown.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IRoadShapePositionInternal)this).D;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The value is carried as the delegate argument into the re-entered setter.
                    STAInvoker.STACallWrapperVoid<double> dlg = delegate(double value2)
                    {
                        ((IMARoadShapePosition)this).D = value2;
                    };
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            ((IRoadShapePositionInternal)this).D = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Longitudinal position for automation clients; the set path can throw
        /// ArgumentOutOfRangeException from the public S setter as well as the COMException for
        /// invalid objects.
        /// </summary>
        double IMARoadShapePosition.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> dlg = delegate()
                    {
                        return ((IMARoadShapePosition)this).S;
                    };
                    return m_STAInvoker.Call(dlg);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                            return ((IRoadShapePositionInternal)this).S;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> dlg = delegate(double value2)
                    {
                        ((IMARoadShapePosition)this).S = value2;
                    };
                    m_STAInvoker.Call(dlg, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // A rejected S value surfaces here after it has already been written to
                        // the shape, because the public setter writes before it checks.
                        if (IsValid)
                            ((IRoadShapePositionInternal)this).S = value;
                        else
                            throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Registers an alias for the named property through the base class's
        /// IBaseAliasElementInternal implementation, returning its result as is.
        /// </summary>
        bool IMARoadShapePosition.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> dlg = delegate(string str)
                {
                    return ((IMARoadShapePosition)this).AddAlias(str);
                };
                return m_STAInvoker.Call(dlg, PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    else
                        throw new COMException("Object is invalid.");
                }
            }
        }

        #endregion

        /// <summary>
        /// No null check here; the shape is passed straight to ShapePositionBase, which stores it
        /// as EncapsulatedObject.
        /// </summary>
        public RoadShapePositionAutomation(emd.RoadShape shape)
            : base(shape)
        {
        }

        #region Properties

        /// <summary>
        /// Reads and writes the RoadShape's S; the setter also verifies that the write kept the
        /// requested value.
        /// </summary>
        [DataPropertyName("S")]
        public double S
        {
            // Casts on every access, so EncapsulatedObject must hold a D4.RoadShape for this to
            // succeed.
            get { return ((D4.RoadShape)EncapsulatedObject).S; }
            set
            {
                ((D4.RoadShape)EncapsulatedObject).S = value;

                // Reads S back through the getter and compares it with the request; for example, a
                // request of 120 that the shape stores as 100 differs by 20, which exceeds the
                // tolerance and throws, while an exact store passes.
                if (Math.Abs(value - S) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    // The shape keeps whatever value it stored; only the caller learns that the
                    // request was not kept.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("D")]
        public double D
        {
            // D is passed through without any read-back check.
            get { return ((D4.RoadShape)EncapsulatedObject).D; }
            set { ((D4.RoadShape)EncapsulatedObject).D = value; }
        }

        #endregion Properties

        
    }
}
#pragma warning restore IDE0022
