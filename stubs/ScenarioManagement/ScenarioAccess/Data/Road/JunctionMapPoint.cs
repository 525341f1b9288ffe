// Stand-in for the host's road data model: the start point of a map on a junction (X, Y and the angle Rho).
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionMapPoint : MapPoint, IJunctionMapPoint, IComparable<IJunctionMapPoint>
    {
        private double rho;

        public JunctionMapPoint()
        {
        }

        public JunctionMapPoint(Type mapType)
            : base(mapType)
        {
        }

        public double Rho
        {
            get { return rho; }
            set { Set(ref rho, value); }
        }

        public override void MoveTo(MapPoint other)
        {
            base.MoveTo(other);
            JunctionMapPoint junctionPoint = other as JunctionMapPoint;
            if (junctionPoint != null)
            {
                Rho = junctionPoint.Rho;
            }
        }

        /// <summary>
        /// By X, then Y, then Rho.
        /// </summary>
        public int CompareTo(IJunctionMapPoint other)
        {
            int result = ComparePosition(other);
            return result != 0 ? result : Rho.CompareTo(other.Rho);
        }
    }
}
