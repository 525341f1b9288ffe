// Stand-in for the host's road data model: a map whose values are a table over an S vector (columns)
// and a D vector (rows).
using System.Collections.Generic;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class TableMap<T> : Map<T> where T : MapPoint, new()
    {
        private double[] vectorS;
        private double[] vectorD;
        private double[,] values;

        /// <summary>
        /// A new table has two columns (the start and end of the map) and two rows (its edges), all 0.
        /// </summary>
        protected TableMap()
        {
            vectorS = new double[] { 0.0, Length };
            vectorD = new double[] { -Width / 2.0, Width / 2.0 };
            values = new double[2, 2];
            Map = new MapMatrix(() => values);
        }

        /// <summary>
        /// The value grid; writes through it change the table.
        /// </summary>
        public MapMatrix Map { get; }

        /// <summary>
        /// The grid as stored: one row an entry of the D vector, one column an entry of the S vector.
        /// </summary>
        public double[,] DoubleMap
        {
            get { return values; }
        }

        public double[] DoubleVectorS
        {
            get { return vectorS; }
        }

        public double[] DoubleVectorD
        {
            get { return vectorD; }
        }

        /// <summary>
        /// Keeps the vectors and the grid when the grid has one row for each entry of the D vector
        /// and one column for each entry of the S vector; otherwise the table stays as it was, the
        /// reason is added to the messages (where given) and the result is false.
        /// </summary>
        public bool UpdateMapContent(double[] vectorS, double[] vectorD, double[,] values, IList<string> messages)
        {
            string problem = null;
            if (vectorS == null || vectorD == null || values == null)
            {
                problem = "The S vector, the D vector and the values are all needed.";
            }
            else if (vectorS.Length == 0 || vectorD.Length == 0)
            {
                problem = "The S and D vectors need at least one entry each.";
            }
            else if (values.GetLength(0) != vectorD.Length || values.GetLength(1) != vectorS.Length)
            {
                problem = string.Format(
                    "The values have {0} rows and {1} columns; the D vector has {2} entries and the S vector {3}.",
                    values.GetLength(0), values.GetLength(1), vectorD.Length, vectorS.Length);
            }

            if (problem != null)
            {
                messages?.Add(problem);
                return false;
            }

            this.vectorS = vectorS;
            this.vectorD = vectorD;
            this.values = values;
            OnPropertyChanged(nameof(DoubleMap));
            return true;
        }
    }
}
