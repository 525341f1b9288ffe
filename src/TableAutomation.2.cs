using System;
using System.Runtime.InteropServices;

using torneTec.ModelDesk.RoadGenerator.Data;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Class representation of a Table
    /// </summary>
    [ComVisible(false)]
    public abstract class TableAutomation : ValidElement, ITableInternal
    {
        /// <summary>
        /// The table is set once in the constructor and never null afterward. Every accessor reads
        /// it directly.
        /// </summary>
        private TableMap m_TableMap;

        /// <summary>
        /// The X-axis discretization vector. Each entry describes the relative position the values of the corresponding column.
        /// </summary>
        public double[] VectorS
        {
            get
            {
                // Returns whatever array the TableMap exposes; whether callers share or copy it
                // depends on TableMap.
                return this.m_TableMap.DoubleVectorS;
            }
        }

        /// <summary>
        /// The Y-axis discretization vector. Each entry describes the relative position the values of the corresponding row.
        /// </summary>
        public double[] VectorD
        {
            get
            {
                return m_TableMap.DoubleVectorD;
            }
        }

        /// <summary>
        /// The map itself. Columns represent the x-axes, rows the y-axes of a table.
        /// </summary>
        public double[,] Values
        {
            get
            {
                return m_TableMap.DoubleMap;
            }
        }

        protected TableMap TableMap
        {
            get { return m_TableMap; }
        }

        /// <summary>
        /// Initializes a new instance of the TableAutomation class.
        /// </summary>
        /// <param name="TableMap">Table this instance is a representation of.</param>
        public TableAutomation(TableMap TableMap)
        {
            // A null table is rejected here, so the accessors below need no null checks.
            if (TableMap == null)
                throw new ArgumentNullException("TableMap");

            this.m_TableMap = TableMap;
        }

        /// <summary>
        /// Fills every cell with Value and always reports success. An empty map (zero columns or
        /// rows) is left untouched but still returns true.
        /// </summary>
        public virtual bool SetConstantValue(double Value)
        {
            for (int hmColumn = 0; hmColumn < m_TableMap.Map.Column; hmColumn++)
            {
                for (int hmRow = 0; hmRow < m_TableMap.Map.Row; hmRow++)
                {
                    // Indexing is [column, row], matching the loop order above.
                    m_TableMap.Map[hmColumn, hmRow] = Value;
                }
            }
            return true;
        }

        /// <summary>
        /// Validation and the success result are left entirely to TableMap.UpdateMapContent.
        /// </summary>
        public virtual bool SetTable(double[] VectorS, double[] VectorD, double[,] Values)
        {
            return m_TableMap.UpdateMapContent(VectorS, VectorD, Values);
        }

        /// <summary>
        /// The table holds no resources or state of its own to shut down when the element is
        /// disabled.
        /// </summary>
        protected override void DisableElement()
        {
            //nothing 
        }
    }
}
