// Stand-in for the host's road data model: a straight segment.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Straight : Segment
    {
        public Straight() : base(100.0)
        {
        }

        public override SegmentTypes Type
        {
            get { return SegmentTypes.Straight; }
        }

        internal override Pose PoseAt(double t)
        {
            return Advance(StartPose, t);
        }

        internal override double CurvatureAt(double t)
        {
            return 0.0;
        }

        internal override Segment[] SplitAt(double t)
        {
            return new Segment[]
            {
                new Straight { Name = Name, Length = t },
                new Straight { Name = Name, Length = Length - t }
            };
        }
    }
}
