/*
 * Exposes a friction map's lookup table to COM through IMATable. It builds on TableAutomation and
 * keeps the map's FrictionMapTableType in line with the kind of data last written.
 * SetConstantValue switches the map to constant friction and stores the value. SetTable switches
 * it to table mode only when the base class accepts the vectors and values. The explicit IMATable
 * members marshal to the STA thread when needed, check IsValid inside an AutomationFlag scope and
 * delegate through ITableInternal. On an invalid wrapper they throw COMException.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;

using torneTec.ModelDesk.RoadGenerator.Data;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Marked with no class interface, so COM clients see this type only through its default
    /// interface, IMATable.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMATable))]
    [ClassInterface(ClassInterfaceType.None)]
    public class FrictionTableAutomation : TableAutomation, IMATable
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="FM">The table map to wrap.</param>
        public FrictionTableAutomation(FrictionMap FM) : base(FM)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the mode before the friction value. No range check is made on Value, and the method
        /// reports success in every case.
        /// </summary>
        public override bool SetConstantValue(double Value)
        {
            (this.TableMap as FrictionMap).FrictionMapTableType = FrictionMapType.ConstantFriction;
            (this.TableMap as FrictionMap).Friction = Value;
            return true;
        }

        public override bool SetTable(
                double[] VectorS,
                double[] VectorD,
                double[,] Values)
        {
            // The mode switch waits for the base result, so a rejected table leaves the map in its
            // previous mode, for example constant friction.
            bool Ret = base.SetTable(VectorS, VectorD, Values);
            if (Ret)
            {
                (this.TableMap as FrictionMap).
                    FrictionMapTableType = FrictionMapType.FrictionTable;
            }
            return Ret;
        }

        #endregion

        /// <summary>
        /// This class keeps its own invoker for the IMATable members below.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region IMATable Members

        /// <summary>
        /// Getter pattern shared by VectorS, VectorD and Values: re-enter through the invoker when
        /// off the STA thread, then read through ITableInternal if the wrapper is still valid.
        /// </summary>
        double[] IMATable.VectorS
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<double[]>(
                        new STAInvoker.STACallWrapper<double[]>(() => ((IMATable)this).VectorS));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITableInternal)this).VectorS;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        double[] IMATable.VectorD
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<double[]>(
                        new STAInvoker.STACallWrapper<double[]>(() => ((IMATable)this).VectorD));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITableInternal)this).VectorD;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        double[,] IMATable.Values
        {
            get 
            {
                if (this.m_STAInvoker.InvokeRequired)
                {
                    return this.m_STAInvoker.Call<double[,]>(
                        new STAInvoker.STACallWrapper<double[,]>(() => ((IMATable)this).Values));
                }
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((ITableInternal)this).Values;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        bool IMATable.SetTable(double[] VectorS, double[] VectorD, double[,] Values)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                // All three arrays are forwarded as wrapper arguments, and the lambda calls this
                // same explicit member again on the STA thread.
                return this.m_STAInvoker.Call<bool, double[], double[], double[,]>(
                    new STAInvoker.STACallWrapper<bool, double[], double[], double[,]>(
                        (s, d, v) => ((IMATable)this).SetTable(s, d, v)),
                    VectorS, VectorD, Values);
            }
            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // Delegation goes through the ITableInternal view, not directly to the
                    // override above.
                    return ((ITableInternal)this).SetTable(VectorS, VectorD, Values);
                }
                throw new COMException("Object is invalid.");
            }
        }

        bool IMATable.SetConstantValue(double Value)
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                // Like SetTable, the value is marshalled as an argument, and the member re-enters
                // itself on the invoker's thread before the validity check runs.
                return this.m_STAInvoker.Call<bool, double>(
                    new STAInvoker.STACallWrapper<bool, double>(v => ((IMATable)this).SetConstantValue(v)),
                    Value);
            }
            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    return ((ITableInternal)this).SetConstantValue(Value);
                }
                throw new COMException("Object is invalid.");
            }
        }

        #endregion
    }
}
