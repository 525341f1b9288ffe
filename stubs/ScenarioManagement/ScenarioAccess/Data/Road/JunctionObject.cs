// Stand-in for the host's road data model: an environment object placed in a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionObject : EnvironmentObject
    {
        private double relativeX;
        private double relativeY;

        public JunctionObject(Junction owner)
        {
            Owner = owner;
        }

        public Junction Owner { get; }

        /// <summary>
        /// The X position relative to the junction's reference point.
        /// </summary>
        public double RelativeX
        {
            get { return relativeX; }
            set { Set(ref relativeX, value); }
        }

        /// <summary>
        /// The Y position relative to the junction's reference point.
        /// </summary>
        public double RelativeY
        {
            get { return relativeY; }
            set { Set(ref relativeY, value); }
        }

        /// <summary>
        /// The reference point plus RelativeX/RelativeY turned by its heading; setting X or Y moves
        /// the object there.
        /// </summary>
        public override double X
        {
            get { return Owner.ReferencePosition.ToAbsolute(new Position(RelativeX, RelativeY)).X; }
            set { MoveTo(new Position(value, Y)); }
        }

        public override double Y
        {
            get { return Owner.ReferencePosition.ToAbsolute(new Position(RelativeX, RelativeY)).Y; }
            set { MoveTo(new Position(X, value)); }
        }

        private void MoveTo(Position absolute)
        {
            Position relative = Owner.ReferencePosition.ToRelative(absolute);
            RelativeX = relative.X;
            RelativeY = relative.Y;
        }
    }
}
