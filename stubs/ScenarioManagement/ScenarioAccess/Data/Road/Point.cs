// Stand-in for the host's road data model: a 2D point whose coordinates can be published as aliases.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Point : Element, IPoint
    {
        private double x;
        private double y;

        public Point()
        {
        }

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X
        {
            get { return x; }
            set { Set(ref x, value); }
        }

        public double Y
        {
            get { return y; }
            set { Set(ref y, value); }
        }
    }
}
