// Stand-in for the host's older road data model: a map whose values are a table over an S vector
// (columns) and a D vector (rows).
namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public abstract partial class TableMap : BaseMap
    {
        private double[] vectorS = { 0.0, 10.0 };
        private double[] vectorD = { -2.0, 2.0 };
        private double[,] values = new double[2, 2];

        protected TableMap()
        {
            Map = new MapMatrix(() => values);
        }

        public TextureType TextureType { get; set; } = TextureType.Undefined;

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
        /// and one column for each entry of the S vector; otherwise the table stays as it was and the
        /// result is false.
        /// </summary>
        public bool UpdateMapContent(double[] vectorS, double[] vectorD, double[,] values)
        {
            if (vectorS == null || vectorD == null || values == null
                || vectorS.Length == 0 || vectorD.Length == 0
                || values.GetLength(0) != vectorD.Length || values.GetLength(1) != vectorS.Length)
            {
                return false;
            }

            this.vectorS = vectorS;
            this.vectorD = vectorD;
            this.values = values;
            return true;
        }
    }
}
