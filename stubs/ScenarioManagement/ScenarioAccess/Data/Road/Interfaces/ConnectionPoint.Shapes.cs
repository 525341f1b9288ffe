// Stand-in for the host's road data model: the line across a connection point, where shapes connect.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public abstract partial class ConnectionPoint
    {
        public const double ConnectionLineTolerance = 1e-3;

        /// <summary>
        /// True where the position lies on the line through this point across its heading.
        /// </summary>
        public bool IsPositionAlongConnectionPointLine(IPositionExtended position)
        {
            if (position == null)
            {
                return false;
            }
            Position point = AbsolutePositionExtended;
            double heading = point.AngleZ * Math.PI / 180.0;
            double along = (position.ReadOnlyX - point.ReadOnlyX) * Math.Cos(heading) + (position.ReadOnlyY - point.ReadOnlyY) * Math.Sin(heading);
            return Math.Abs(along) <= ConnectionLineTolerance;
        }
    }
}
