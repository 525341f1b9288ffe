// Stand-in for the host's road data model: a shape drawn as a free line with a line style and a drawing order.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class FreeLineObject : ShapeObjectBase
    {
        private int zOrder = 1;

        public FreeLineObject(Shape shape) : base(shape)
        {
        }

        public override ShapeObjectTypes Type
        {
            get { return ShapeObjectTypes.Line; }
        }

        public ILineProperty LineProperty { get; } = new LineProperty();

        /// <summary>
        /// Drawing order from 1 (back) to 4 (front).
        /// </summary>
        public int ZOrder
        {
            get { return zOrder; }
            set { Set(ref zOrder, value); }
        }
    }
}
