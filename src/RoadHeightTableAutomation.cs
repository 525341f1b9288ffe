/*
 * Gives COM clients access to a height map's table through IMATable. Each member may be passed on
 * by m_STAInvoker, throws a COMException when IsValid is false, and otherwise delegates to the
 * ITableInternal implementation from HeightTableAutomation. Nothing here reads or changes the
 * table itself; every value, vector and update comes from the inherited internal members.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    #region RoadHeightTableAutomation
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMATable))]
    [ComVisible(true)]
    public class RoadHeightTableAutomation : HeightTableAutomation<RoadMapPoint>, IMATable
    {

        #region Members
        /// <summary>
        /// Each instance has its own invoker, checked before any IMATable member body runs.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

        #region Instantiations
        public RoadHeightTableAutomation(HeightMap<RoadMapPoint> map)
            : base(map)
        {
        }
        #endregion

        #region Methods
        #endregion

        #region Interface Implementation IMATable

        /// <summary>
        /// The wrapper calls back into this same member, so a passed-on call goes through the
        /// identical invoker check and IsValid test.
        /// </summary>
        bool IMATable.SetConstantValue(double Value)
        {
            STAInvoker.STACallWrapper<bool, double> stdl = ((IMATable)this).SetConstantValue;
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, double>(stdl, Value);
            }
            // The flag lives only for the validity test and the internal call, and it is disposed
            // on the exception path too.
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((ITableInternal)this).SetConstantValue(Value);
                }
                throw new COMException("Object is invalid.");
            }
        }
        /// <summary>
        /// Returns the internal Values array without copying it here.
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
                        return ((ITableInternal)this).Values;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// VectorD and VectorS repeat the pattern, each forwarding to its internal counterpart.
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
                        return ((ITableInternal)this).VectorD;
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
                        return ((ITableInternal)this).VectorS;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// All three arguments reach the internal SetTable unchanged as object, and its bool result
        /// is passed back.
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
                    return ((ITableInternal)this).SetTable(VectorS, VectorD, Values);
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion
    }
    #endregion
}
