// Stand-in for the host's road data model: the value grid of a table map, indexed [column, row], where
// a column belongs to an entry of the S vector and a row to an entry of the D vector.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class MapMatrix
    {
        private readonly System.Func<double[,]> values;

        internal MapMatrix(System.Func<double[,]> values)
        {
            this.values = values;
        }

        public int Column
        {
            get { return values().GetLength(1); }
        }

        public int Row
        {
            get { return values().GetLength(0); }
        }

        public double this[int column, int row]
        {
            get { return values()[row, column]; }
            set { values()[row, column] = value; }
        }
    }
}
