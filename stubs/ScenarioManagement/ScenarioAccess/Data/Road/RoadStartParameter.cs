// Stand-in for the host's road data model: where and in which direction a road starts; X, Y and Angle are those of the road's start vector, Z and Q the values of its height and lateral slope profiles at S 0.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadStartParameter : Element
    {
        private readonly SplineVector startVector;
        private readonly HeightHandler heights;
        private readonly LateralSlopeHandler lateralSlopes;

        public RoadStartParameter(SplineVector startVector, HeightHandler heights, LateralSlopeHandler lateralSlopes)
        {
            this.startVector = startVector;
            this.heights = heights;
            this.lateralSlopes = lateralSlopes;
            startVector.PropertyChanged += (sender, e) =>
            {
                OnPropertyChanged(e.PropertyName == nameof(SplineVector.Tangent) ? nameof(Angle) : e.PropertyName);
            };
        }

        public double X
        {
            get { return startVector.X; }
            set { startVector.X = value; }
        }

        public double Y
        {
            get { return startVector.Y; }
            set { startVector.Y = value; }
        }

        /// <summary>
        /// Height of the road's start, from its height profile.
        /// </summary>
        public double Z
        {
            get { return heights.StartValue; }
        }

        /// <summary>
        /// Heading of the road's start in degrees.
        /// </summary>
        public double Angle
        {
            get { return startVector.Tangent; }
            set { startVector.Tangent = value; }
        }

        /// <summary>
        /// Lateral slope angle at the road's start, from its lateral slope profile.
        /// </summary>
        public double Q
        {
            get { return lateralSlopes.StartValue; }
        }
    }
}
