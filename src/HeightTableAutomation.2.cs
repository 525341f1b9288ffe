/*
 * Exposes a height table to COM through IMATable and forwards each call to the TableMap-backed
 * members of TableAutomation. Every explicit IMATable member first asks m_STAInvoker whether the
 * call has to be redirected. If it does, the member builds a delegate to itself by metadata name
 * and returns whatever m_STAInvoker.Call yields. Otherwise it runs inside an AutomationFlag scope,
 * checks IsValid, and then either forwards through ITableInternal or throws a COMException.
 */
using System;
using System.Runtime.InteropServices;

using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Data;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so clients reach the
    /// object only through its implemented interfaces, with IMATable as the default.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMATable))]
    public class HeightTableAutomation : TableAutomation, IMATable
    {
        /// <summary>
        /// Initializes a new instance of the HeightMatrix class.
        /// </summary>
        /// <param name="HM">Height table this instance is a representation of.</param>
        public HeightTableAutomation(HeightMap HM)
            : base(HM)
        {

        }

        /// <summary>
        /// Each instance owns its own invoker, and every explicit member below consults it before
        /// touching the table.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();
        
        /// <summary>
        /// The X-axis discretization vector. Each entry describes the relative position the values of the corresponding column.
        /// </summary>
        double[] IMATable.VectorS
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate is bound to this object's explicit implementation by its full
                    // metadata name, so the redirected call re-enters this same getter. Renaming
                    // or moving IMATable breaks this string only at run time, when CreateDelegate
                    // cannot find the method.
                    STAInvoker.STACallWrapper<double[]> caller = (STAInvoker.STACallWrapper<double[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_VectorS");
                    return m_STAInvoker.Call(caller);
                }

                // The using block disposes the AutomationFlag even when the COMException below is
                // thrown.
                using (new AutomationFlag(true))
                {
                    // Through ITableInternal this resolves to TableAutomation.VectorS, which
                    // returns the wrapped TableMap's DoubleVectorS.
                    if (this.IsValid)
                        return ((ITableInternal)this).VectorS;

                    // Reached only when IsValid is false, so COM callers get a failed call instead
                    // of a vector.
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The Y-axis discretization vector. Each entry describes the relative position the values of the corresponding row.
        /// </summary>
        double[] IMATable.VectorD
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same name-based redirection as VectorS, but it targets get_VectorD.
                    STAInvoker.STACallWrapper<double[]> caller = (STAInvoker.STACallWrapper<double[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_VectorD");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((ITableInternal)this).VectorD;

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The map itself. Columns represent the x-axes, rows the y-axes of a table.
        /// </summary>
        double[,] IMATable.Values
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The wrapper type is STACallWrapper<double[,]> so that it matches the
                    // two-dimensional result of Values.
                    STAInvoker.STACallWrapper<double[,]> caller = (STAInvoker.STACallWrapper<double[,]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[,]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_Values");
                    return m_STAInvoker.Call(caller);
                }

                using (new AutomationFlag(true))
                {
                    // Returns TableMap.DoubleMap by way of TableAutomation.Values.
                    if (this.IsValid)
                        return ((ITableInternal)this).Values;

                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Replaces both axes and the values in one call. The result is whatever
        /// TableMap.UpdateMapContent returns through TableAutomation.SetTable.
        /// </summary>
        bool IMATable.SetTable(double[] VectorS, double[] VectorD, double[,] Values)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, double[], double[], double[,]> caller = (STAInvoker.STACallWrapper<bool, double[], double[], double[,]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, double[], double[], double[,]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.SetTable");
                // All three arguments travel with the redirected call, so it works on the same
                // vectors and matrix.
                return m_STAInvoker.Call(caller, VectorS, VectorD, Values);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                    return ((ITableInternal)this).SetTable(VectorS, VectorD, Values);

                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Fills every cell with Value. The local path reaches TableAutomation.SetConstantValue,
        /// which walks all Map columns and rows and then returns true; on a map with 3 columns and
        /// 2 rows, six cells are written.
        /// </summary>
        bool IMATable.SetConstantValue(double Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, double> caller = (STAInvoker.STACallWrapper<bool, double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.SetConstantValue");
                return m_STAInvoker.Call(caller, Value);
            }

            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                    return ((ITableInternal)this).SetConstantValue(Value);

                throw new COMException("Object is invalid.");
            }
        }
    }
}
