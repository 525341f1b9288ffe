// Stand-in for the host's road data model: a junction shape node that starts a spline section, with its start angle and tangent.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionNodeSpline : JunctionNode
    {
        private double startAngle;
        private double tangent;

        public JunctionNodeSpline(Junction junction, Point relativePosition) : base(junction, relativePosition)
        {
        }

        public override JunctionSectionTypes SectionType
        {
            get { return JunctionSectionTypes.Spline; }
        }

        /// <summary>
        /// The heading (degrees) the spline leaves the node with.
        /// </summary>
        public double StartAngle
        {
            get { return startAngle; }
            set { Set(ref startAngle, value); }
        }

        /// <summary>
        /// The heading (degrees) the spline reaches the next node with.
        /// </summary>
        public double Tangent
        {
            get { return tangent; }
            set { Set(ref tangent, value); }
        }
    }
}
