// Stand-in for the host's road data model: where and in which direction a road starts; X, Y and Angle are those of the road's start vector.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RoadStartParameter : Element
    {
        private readonly SplineVector startVector;
        private double z;
        private double q;

        public RoadStartParameter(SplineVector startVector)
        {
            this.startVector = startVector;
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
        /// Height of the road's start.
        /// </summary>
        public double Z
        {
            get { return z; }
            set { Set(ref z, value); }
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
        /// Lateral slope angle at the road's start.
        /// </summary>
        public double Q
        {
            get { return q; }
            set { Set(ref q, value); }
        }
    }
}
