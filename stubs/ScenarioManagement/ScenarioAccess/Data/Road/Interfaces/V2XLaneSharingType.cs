// Stand-in for the host's road data model: the traffic a V2X lane is shared with (flags).
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    [Flags]
    public enum V2XLaneSharingType
    {
        NONE = 0,
        Unknown = NONE,
        privateEntitlement = 1
    }
}
