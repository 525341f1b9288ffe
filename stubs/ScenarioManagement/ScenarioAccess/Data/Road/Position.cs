// Stand-in for the host's road data model: a placed point with height, heading and slopes.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Position : Point
    {
        private double z;
        private double angleZ;
        private double heightSlope;
        private double lateralSlope;

        public Position()
        {
        }

        public Position(double x, double y, double z = 0.0, double angleZ = 0.0) : base(x, y)
        {
            this.z = z;
            this.angleZ = angleZ;
        }

        public virtual double ReadOnlyX
        {
            get { return X; }
        }

        public virtual double ReadOnlyY
        {
            get { return Y; }
        }

        public double Z
        {
            get { return z; }
            set { Set(ref z, value); }
        }

        /// <summary>
        /// Heading in degrees, counter-clockwise from the x axis.
        /// </summary>
        public double AngleZ
        {
            get { return angleZ; }
            set { Set(ref angleZ, value); }
        }

        public double HeightSlope
        {
            get { return heightSlope; }
            set { Set(ref heightSlope, value); }
        }

        public double LateralSlope
        {
            get { return lateralSlope; }
            set { Set(ref lateralSlope, value); }
        }

        public virtual Position Clone()
        {
            return new Position(X, Y, z, angleZ) { heightSlope = heightSlope, lateralSlope = lateralSlope };
        }
    }
}
