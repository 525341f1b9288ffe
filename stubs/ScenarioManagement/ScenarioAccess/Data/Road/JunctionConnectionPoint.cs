// Stand-in for the host's road data model: a connection point of a junction, placed relative to the junction's reference point; it is also a border of the junction.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionConnectionPoint : ConnectionPoint, IJunctionConnectionPointExtended
    {
        private readonly JunctionPosition relativePosition;
        private BorderTypes borderType;

        public JunctionConnectionPoint(Junction owner, JunctionPosition relativePosition) : base(owner)
        {
            this.relativePosition = relativePosition;
            this.relativePosition.PropertyChanged += (sender, e) => OnPropertyChanged(nameof(AbsolutePositionExtended));
            BorderType = BorderTypes.Entry;
        }

        public Junction Junction
        {
            get { return (Junction)Owner; }
        }

        public Position RelativePosition
        {
            get { return relativePosition; }
        }

        /// <summary>
        /// The relative position placed at the junction's reference point.
        /// </summary>
        public override Position AbsolutePositionExtended
        {
            get { return Junction.ReferencePosition.ToAbsolute(relativePosition); }
        }

        /// <summary>
        /// Traffic enters the junction at an Entry border and leaves it at an Exit border.
        /// </summary>
        public BorderTypes BorderType
        {
            get
            {
                return borderType;
            }
            set
            {
                Set(ref borderType, value);
                Orientation = value == BorderTypes.Exit ? 1 : -1;
            }
        }

        public ILineProperty Line { get; } = new LineProperty();

        /// <summary>
        /// Takes the height and slopes of the counterpart; its slopes count the other way round.
        /// </summary>
        public override void AdaptFromCounterpart()
        {
            if (CounterPart == null)
            {
                return;
            }
            Position theirs = CounterPart.AbsolutePositionExtended;
            relativePosition.Z = theirs.Z - Junction.ReferencePosition.Z;
            relativePosition.HeightSlope = -theirs.HeightSlope;
            relativePosition.LateralSlope = -theirs.LateralSlope;
        }

        protected override bool MoveOwnerTo(Position target)
        {
            return Junction.MoveSoThatPointLiesAt(this, target);
        }

        protected override bool ModifyOwnerTo(Position target)
        {
            JunctionPosition relative = Junction.ReferencePosition.ToRelative(target);
            relativePosition.X = relative.X;
            relativePosition.Y = relative.Y;
            relativePosition.Z = relative.Z;
            relativePosition.AngleZ = relative.AngleZ;
            return true;
        }
    }
}
