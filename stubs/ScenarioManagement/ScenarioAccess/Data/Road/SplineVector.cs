// Stand-in for the host's road data model: a position with tangent angle (degrees), e.g. a segment's start or end.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class SplineVector : Element
    {
        private double x;
        private double y;
        private double tangent;

        public SplineVector()
        {
        }

        public SplineVector(double x, double y, double tangent)
        {
            this.x = x;
            this.y = y;
            this.tangent = tangent;
        }

        public double X
        {
            get { return x; }
            set { Set(ref x, value); }
        }

        public double Y
        {
            get { return y; }
            set { Set(ref y, value); }
        }

        /// <summary>
        /// Tangent angle in degrees, counter-clockwise from the x axis.
        /// </summary>
        public double Tangent
        {
            get { return tangent; }
            set { Set(ref tangent, value); }
        }

        /// <summary>
        /// Stores a computed value without raising PropertyChanged, so owners that react to user
        /// edits are not triggered by their own recalculation.
        /// </summary>
        internal void Assign(double x, double y, double tangent)
        {
            this.x = x;
            this.y = y;
            this.tangent = tangent;
        }

        internal void Assign(Pose pose)
        {
            Assign(pose.X, pose.Y, Pose.ToDegrees(pose.Heading));
        }
    }
}
