// Stand-in for the host's road data model: the height profile of a road, its height points ordered by S.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class HeightHandler : ProfileHandler<Height>
    {
        private static readonly string[] columnNames = { "S", "H", "SlopeGradient", "SlopeAngle", "TransitionLength" };

        /// <summary>
        /// A new profile holds one point at the road start, height 0.
        /// </summary>
        public HeightHandler()
            : base(new Height())
        {
        }

        protected override string ProfileName
        {
            get { return "HeightProfile"; }
        }

        protected override string[] ColumnNames
        {
            get { return columnNames; }
        }

        protected override double[] ToColumns(Height point)
        {
            return new[] { point.S, point.H, point.SlopeGradient, point.SlopeAngle, point.TransitionLength };
        }

        protected override Height FromColumns(double[] values)
        {
            return new Height { S = values[0], H = values[1], SlopeGradient = values[2], SlopeAngle = values[3], TransitionLength = values[4] };
        }

        protected override double ProfileValue(Height point)
        {
            return point.H;
        }
    }
}
