// Stand-in for the host's road data model: a shape object built continuously along the shape (barriers, guard rails, custom bodies).
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ContinuousObject : OffsetBasedShapeObject
    {
        private GeometryTypes geometryType;
        private double height;
        private double width;
        private double interval = 4.0;
        private double startTerminal = 4.0;
        private double endTerminal = 4.0;
        private int colorID;
        private int typeID;
        private bool flipFront;

        public ContinuousObject(Shape shape) : base(shape)
        {
            geometryType = GeometryTypes.GuardRail;
            SetDimensions(geometryType);
        }

        public override ShapeObjectTypes Type
        {
            get { return ShapeObjectTypes.ContinuousObject; }
        }

        /// <summary>
        /// A new geometry brings its own height and width.
        /// </summary>
        public GeometryTypes GeometryType
        {
            get
            {
                return geometryType;
            }
            set
            {
                if (geometryType != value)
                {
                    SetDimensions(value);
                    Set(ref geometryType, value);
                }
            }
        }

        /// <summary>
        /// A height or width that is not positive is not taken.
        /// </summary>
        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref height, value);
                }
            }
        }

        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref width, value);
                }
            }
        }

        /// <summary>
        /// Distance between two posts; not positive is not taken.
        /// </summary>
        public double Interval
        {
            get
            {
                return interval;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref interval, value);
                }
            }
        }

        /// <summary>
        /// Length of the lowered end pieces; a negative length is not taken.
        /// </summary>
        public double StartTerminal
        {
            get
            {
                return startTerminal;
            }
            set
            {
                if (value >= 0.0)
                {
                    Set(ref startTerminal, value);
                }
            }
        }

        public double EndTerminal
        {
            get
            {
                return endTerminal;
            }
            set
            {
                if (value >= 0.0)
                {
                    Set(ref endTerminal, value);
                }
            }
        }

        public int ColorID
        {
            get { return colorID; }
            set { Set(ref colorID, value); }
        }

        public int TypeID
        {
            get { return typeID; }
            set { Set(ref typeID, value); }
        }

        public bool FlipFront
        {
            get { return flipFront; }
            set { Set(ref flipFront, value); }
        }

        private void SetDimensions(GeometryTypes type)
        {
            switch (type)
            {
                case GeometryTypes.ConcreteBarrier:
                    Height = 0.8;
                    Width = 0.6;
                    break;
                case GeometryTypes.YellowBarrier:
                case GeometryTypes.RedAndWhiteBarrier:
                    Height = 1.0;
                    Width = 0.4;
                    break;
                case GeometryTypes.GuardRail:
                    Height = 0.75;
                    Width = 0.3;
                    break;
                default:
                    Height = 1.0;
                    Width = 1.0;
                    break;
            }
        }
    }
}
