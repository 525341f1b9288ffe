// Stand-in for the host's older road data model: a map whose values are a table over an S vector
// (columns) and a D vector (rows); the table is kept by the road data model's table map.
using Road = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

namespace torneTec.ModelDesk.RoadGenerator.Data
{
    public abstract partial class TableMap : BaseMap
    {
        private readonly Road.TableMap<Road.MapPoint> table = new Road.HeightMap<Road.MapPoint>();

        public TextureType TextureType { get; set; } = TextureType.Undefined;

        /// <summary>
        /// The value grid; writes through it change the table.
        /// </summary>
        public Road.MapMatrix Map
        {
            get { return table.Map; }
        }

        /// <summary>
        /// The grid as stored: one row an entry of the D vector, one column an entry of the S vector.
        /// </summary>
        public double[,] DoubleMap
        {
            get { return table.DoubleMap; }
        }

        public double[] DoubleVectorS
        {
            get { return table.DoubleVectorS; }
        }

        public double[] DoubleVectorD
        {
            get { return table.DoubleVectorD; }
        }

        /// <summary>
        /// Keeps the vectors and the grid where the grid fits them; otherwise the table stays as it
        /// was and the result is false.
        /// </summary>
        public bool UpdateMapContent(double[] vectorS, double[] vectorD, double[,] values)
        {
            return table.UpdateMapContent(vectorS, vectorD, values, null);
        }
    }
}
