/*
 * Exposes a junction height map's table to COM clients through IMATable, as a thin wrapper over
 * HeightTableAutomation. Every member follows one sequence. If the object's own invoker reports
 * that invocation is required, the member binds a delegate to itself by name and hands it to the
 * invoker. Otherwise it holds an AutomationFlag for the length of the call, checks IsValid, and
 * forwards to the ITableInternal implementation. A wrapper that has been marked invalid fails with
 * a COMException and never reaches the table.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the implemented interfaces, and IMATable
    /// is the default one, so members reach COM only through IMATable.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMATable))]
    [ClassInterface(ClassInterfaceType.None)]
    public class JunctionHeightTableAutomation : HeightTableAutomation<JunctionMapPoint>, IMATable
    {
        /// <summary>
        /// Returns the table values as a two-dimensional array; the shape and meaning of its
        /// dimensions are decided by the ITableInternal implementation, not by this wrapper.
        /// </summary>
        double[,] IMATable.Values
        {
            get
            {
                // When InvokeRequired is true the body below is skipped, and the value comes from
                // the call that m_STAInvoker makes through a delegate bound to this same getter.
                if (m_STAInvoker.InvokeRequired)
                {
                    // CreateDelegate binds by method name, and an explicit interface getter is
                    // named after the interface's full name plus get_Values; if IMATable is
                    // renamed or moved to another namespace, this only fails at runtime, when the
                    // delegate is created.
                    STAInvoker.STACallWrapper<double[,]> method = (STAInvoker.STACallWrapper<double[,]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[,]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_Values");
                    return m_STAInvoker.Call<double[,]>(method);
                }
                else
                {
                    // The flag is disposed when the using block ends, including when the
                    // invalid-object exception below is thrown.
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        // IsValid is checked after the flag is taken, so an invalidated wrapper
                        // never reaches the table data.
                        if (IsValid)
                        {
                            return ((ITableInternal)this).Values;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same marshal, flag, IsValid and forward sequence as Values, for the one-dimensional
        /// VectorD.
        /// </summary>
        double[] IMATable.VectorD
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double[]> method = (STAInvoker.STACallWrapper<double[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_VectorD");
                    return m_STAInvoker.Call<double[]>(method);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ITableInternal)this).VectorD;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same sequence again for VectorS; the name string has to end in get_VectorS for the
        /// delegate to bind.
        /// </summary>
        double[] IMATable.VectorS
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double[]> method = (STAInvoker.STACallWrapper<double[]>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<double[]>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.get_VectorS");
                    return m_STAInvoker.Call<double[]>(method);
                }
                else
                {
                    using (AutomationFlag flag = new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((ITableInternal)this).VectorS;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The double is handed to the invoker together with the delegate, so the re-entered call
        /// receives the same Value; the bool result is whatever ITableInternal.SetConstantValue
        /// reports.
        /// </summary>
        bool IMATable.SetConstantValue(double Value)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, double> method = (STAInvoker.STACallWrapper<bool, double>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, double>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.SetConstantValue");
                return m_STAInvoker.Call<bool, double>(method, Value);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ITableInternal)this).SetConstantValue(Value);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Object parameters arrive from COM as VARIANTs; they are forwarded unconverted in the
        /// order S, D, Values, so any conversion or checking happens in ITableInternal.SetTable.
        /// </summary>
        bool IMATable.SetTable(object VectorS, object VectorD, object Values)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object, object, object> method = (STAInvoker.STACallWrapper<bool, object, object, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object, object, object>), this, "torneTec.ModelDesk.RoadGenerator.Automation.IMATable.SetTable");
                return m_STAInvoker.Call<bool, object, object, object>(method, VectorS, VectorD, Values);
            }
            else
            {
                using (AutomationFlag flag = new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ITableInternal)this).SetTable(VectorS, VectorD, Values);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Each wrapper instance creates its own invoker, and every IMATable member checks it
        /// before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The map is passed unchanged to HeightTableAutomation; beyond the invoker, this class
        /// adds no state.
        /// </summary>
        public JunctionHeightTableAutomation(HeightMap<JunctionMapPoint> map) : base(map) { }
    }
}
