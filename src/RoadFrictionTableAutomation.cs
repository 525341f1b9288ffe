/*
 * Exposes a friction map's table to COM through IMATable. Each member passes the call through
 * m_STAInvoker when the invoker requires it, and refuses it with a COMException if the object is
 * no longer valid. Otherwise the member hands the call to the ITableInternal implementation
 * inherited from FrictionTableAutomation. IsValid alone decides whether any member does work, so
 * once it is false every call fails.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using MDInternal = torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    #region RoadFrictionTableAutomation
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMATable))]
    [ComVisible(true)]
    public class RoadFrictionTableAutomation : FrictionTableAutomation<RoadMapPoint>, IMATable
    {
        #region Members
        /// <summary>
        /// Instance-owned invoker consulted at the start of every IMATable member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Instantiations
        public RoadFrictionTableAutomation(FrictionMap<RoadMapPoint> map)
            : base(map)
        {
        }
        #endregion

        #region Methods
        #endregion

        #region Interface Implementation IMATable

        /// <summary>
        /// The delegate refers back to this member, so a passed-on call repeats the same check and
        /// validity test before reaching the internal SetConstantValue.
        /// </summary>
        bool IMATable.SetConstantValue(double Value)
        {
            STAInvoker.STACallWrapper<bool, double> stdl = ((IMATable)this).SetConstantValue;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, double>(stdl, Value);
            }
            // AutomationFlag is scoped to the validity test and the internal call, and it is
            // disposed also when the exception is thrown.
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((MDInternal.ITableInternal)this).SetConstantValue(Value);
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// The array is returned straight from the internal Values getter; no copy is made here.
        /// </summary>
        double[,] IMATable.Values
        {
            get
            {
                STAInvoker.STACallWrapper<double[,]> stdl = () => ((IMATable)this).Values;
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double[,]>(stdl);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((MDInternal.ITableInternal)this).Values;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// VectorD and VectorS follow the same pattern, each forwarding to the internal getter of
        /// the same name.
        /// </summary>
        double[] IMATable.VectorD
        {
            get
            {
                STAInvoker.STACallWrapper<double[]> stdl = () => ((IMATable)this).VectorD;
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double[]>(stdl);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((MDInternal.ITableInternal)this).VectorD;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        double[] IMATable.VectorS
        {
            get
            {
                STAInvoker.STACallWrapper<double[]> stdl = () => ((IMATable)this).VectorS;
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<double[]>(stdl);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((MDInternal.ITableInternal)this).VectorS;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The three arguments are passed on unchanged as object, and the internal SetTable's bool
        /// result is returned as is.
        /// </summary>
        bool IMATable.SetTable(object VectorS, object VectorD, object Values)
        {
            STAInvoker.STACallWrapper<bool, object, object, object> stdl = ((IMATable)this).SetTable;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, object, object, object>(stdl, VectorS, VectorD, Values);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((MDInternal.ITableInternal)this).SetTable(VectorS, VectorD, Values);
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion
    }
    #endregion
}
