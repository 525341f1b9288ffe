// Stand-in for the host's road data model: a position marker in a junction, placed by absolute coordinates.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionPositionMarker : PositionMarker
    {
        private double absoluteX;
        private double absoluteY;

        public JunctionPositionMarker(Junction owner, int id) : base(owner, id)
        {
            absoluteX = owner.ReferencePoint.X;
            absoluteY = owner.ReferencePoint.Y;
        }

        public double AbsoluteX
        {
            get { return absoluteX; }
            set { Set(ref absoluteX, value); }
        }

        public double AbsoluteY
        {
            get { return absoluteY; }
            set { Set(ref absoluteY, value); }
        }
    }
}
