// Stand-in for the host's road data model: the lateral slope profile of a road, its points ordered by S.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class LateralSlopeHandler : ProfileHandler<LateralSlope>
    {
        private static readonly string[] columnNames = { "S", "Angle", "Gradient" };

        /// <summary>
        /// A new profile holds one point at the road start, slope 0.
        /// </summary>
        public LateralSlopeHandler()
            : base(new LateralSlope())
        {
        }

        protected override string ProfileName
        {
            get { return "LateralSlopeProfile"; }
        }

        protected override string[] ColumnNames
        {
            get { return columnNames; }
        }

        protected override double[] ToColumns(LateralSlope point)
        {
            return new[] { point.S, point.Angle, point.Gradient };
        }

        protected override LateralSlope FromColumns(double[] values)
        {
            return new LateralSlope { S = values[0], Angle = values[1], Gradient = values[2] };
        }

        protected override double ProfileValue(LateralSlope point)
        {
            return point.Angle;
        }
    }
}
