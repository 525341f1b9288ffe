// Stand-in for the host's road data model: a shape object that places one traffic object type again and again along the shape.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class RepeatingObject : OffsetBasedShapeObject
    {
        private double distance = 10.0;
        private double offsetToOwner;
        private double relativeAngleX;
        private double relativeAngleY;
        private double relativeAngleZ;

        public RepeatingObject(Shape shape) : base(shape)
        {
        }

        public override ShapeObjectTypes Type
        {
            get { return ShapeObjectTypes.RepeatingObject; }
        }

        public TrafficObjectContainer TrafficObjectContainer { get; } = new TrafficObjectContainer();

        /// <summary>
        /// Distance between two objects; not positive is not taken.
        /// </summary>
        public double Distance
        {
            get
            {
                return distance;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref distance, value);
                }
            }
        }

        public double OffsetToOwner
        {
            get { return offsetToOwner; }
            set { Set(ref offsetToOwner, value); }
        }

        /// <summary>
        /// The angles are kept in degrees wrapped into (-180, 180].
        /// </summary>
        public double RelativeAngleX
        {
            get { return relativeAngleX; }
            set { Set(ref relativeAngleX, CircleBasedSegment.RangeDegree(value)); }
        }

        public double RelativeAngleY
        {
            get { return relativeAngleY; }
            set { Set(ref relativeAngleY, CircleBasedSegment.RangeDegree(value)); }
        }

        public double RelativeAngleZ
        {
            get { return relativeAngleZ; }
            set { Set(ref relativeAngleZ, CircleBasedSegment.RangeDegree(value)); }
        }
    }
}
