// Stand-in for the host's road data model: converting a placed point into a junction's frame, as shapes need it.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Position : IPositionExtended
    {
        /// <summary>
        /// The position of absolute relative to reference: x along the reference's heading, y to its
        /// left, the heading counted from the reference's.
        /// </summary>
        public static Position CalculateRelativePosition(IJunctionPosition reference, IPositionExtended absolute)
        {
            double heading = reference.AngleZ * Math.PI / 180.0;
            double cos = Math.Cos(heading);
            double sin = Math.Sin(heading);
            double dx = absolute.ReadOnlyX - reference.X;
            double dy = absolute.ReadOnlyY - reference.Y;
            return new JunctionPosition(cos * dx + sin * dy, -sin * dx + cos * dy, 0.0, absolute.AngleZ - reference.AngleZ);
        }
    }
}
