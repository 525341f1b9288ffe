// Stand-in for the host's road data model: a shape object placed at a lateral offset from its nodes.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class OffsetBasedShapeObject : ShapeObjectBase
    {
        private double initialOffset;

        protected OffsetBasedShapeObject(Shape shape) : base(shape)
        {
        }

        public double InitialOffset
        {
            get { return initialOffset; }
            set { Set(ref initialOffset, value); }
        }
    }
}
