// Stand-in for the host's road data model: the maneuvers a lane link allows, as flags.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    [Flags]
    public enum AllowedManeuverType
    {
        None = 0,
        Straight = 1,
        Left = 2,
        Right = 4,
        UTurn = 8,
        All = Straight | Left | Right | UTurn
    }
}
