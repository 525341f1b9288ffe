using System;
using System.Collections.Generic;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.Helper
{
    /// <summary>
    /// Helper class to combine flags from automation interface enums.
    /// </summary>
    public static class FlagEnumHelper
    {
        /// <summary>
        /// Helper method to combine flags from enum values to a new enum flag value.
        /// </summary>
        /// <param name="AllowedManeuverType1">Allowed maneuver type 1.</param>
        /// <param name="AllowedManeuverType2">Allowed maneuver type 2.</param>
        /// <param name="AllowedManeuverType3">Allowed maneuver type 3.</param>
        /// <param name="AllowedManeuverType4">Allowed maneuver type 4.</param>
        /// <param name="AllowedManeuverType5">Allowed maneuver type 5.</param>
        /// <param name="returnAllowedManeuverType">Returned combined enum flag</param>
        /// <returns>True on success, else false.</returns>
        public static bool CombineAllowedManeuverTypes(AllowedManeuverType AllowedManeuverType1, AllowedManeuverType AllowedManeuverType2,
            AllowedManeuverType AllowedManeuverType3, AllowedManeuverType AllowedManeuverType4, AllowedManeuverType AllowedManeuverType5,
            out torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType returnAllowedManeuverType)
        {
            torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType rAllowedManeuverType;

            returnAllowedManeuverType = 0;

            var inputObjects = new List<AllowedManeuverType>()
            {
                AllowedManeuverType1,
                AllowedManeuverType2,
                AllowedManeuverType3,
                AllowedManeuverType4,
                AllowedManeuverType5,
            };

            foreach (var amt in inputObjects)
            {
                // Rejects a value above the data enum's member count minus one; this compares
                // against the count of members, not their largest value.
                if ((int)amt > Enum.GetValues(typeof(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType)).Length - 1)
                {
                    return false;
                }

                // The mapping is by member name; a name missing from the data enum leaves the
                // default value, which the check below skips.
                Enum.TryParse(amt.ToString(), out rAllowedManeuverType);

                if (rAllowedManeuverType != default)
                {
                    returnAllowedManeuverType |= rAllowedManeuverType;
                }
            }

            // Masking with All drops any bits outside the defined maneuver flags.
            returnAllowedManeuverType &= torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.AllowedManeuverType.All;

            return true;
        }

        /// <summary>
        /// Helper method to combine flags from enum values to a new enum flag value.
        /// </summary>
        /// <param name="laneSharingType1">Lane sharing type 1.</param>
        /// <param name="laneSharingType2">Lane sharing type 2.</param>
        /// <param name="laneSharingType3">Lane sharing type 3.</param>
        /// <param name="laneSharingType4">Lane sharing type 4.</param>
        /// <param name="laneSharingType5">Lane sharing type 5.</param>
        /// <param name="returnLaneSharingType">Returned combined enum flag</param>
        /// <returns>True on success, else false.</returns>
        public static bool CombineLaneSharingTypes(V2XLaneSharingType laneSharingType1, V2XLaneSharingType laneSharingType2,
            V2XLaneSharingType laneSharingType3, V2XLaneSharingType laneSharingType4, V2XLaneSharingType laneSharingType5,
            out ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneSharingType returnLaneSharingType)
        {
            ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneSharingType rLaneSharingType;
            // Starts from Unknown, so its bits stay in the result when it is not zero.
            returnLaneSharingType = ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneSharingType.Unknown;

            var inputObjects = new List<V2XLaneSharingType>()
            {
                laneSharingType1,
                laneSharingType2,
                laneSharingType3,
                laneSharingType4,
                laneSharingType5,
            };

            foreach (var type in inputObjects)
            {
                if ((int)type > Enum.GetValues(typeof(ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneSharingType)).Length - 1)
                {
                    return false;
                }

                // The mapping is by member name; a failed parse yields the default value, which is
                // still ORed in.
                Enum.TryParse(type.ToString(), out rLaneSharingType);

                returnLaneSharingType |= rLaneSharingType;
            }

            // The private entitlement bit is kept only if one of the inputs explicitly named it,
            // so it cannot creep in through combined bits of other values.
            if (laneSharingType1 != V2XLaneSharingType.privateEntitlement &&
                laneSharingType2 != V2XLaneSharingType.privateEntitlement &&
                laneSharingType3 != V2XLaneSharingType.privateEntitlement &&
                laneSharingType4 != V2XLaneSharingType.privateEntitlement &&
                laneSharingType5 != V2XLaneSharingType.privateEntitlement)
            {
                returnLaneSharingType &= ~ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneSharingType.privateEntitlement;
            }

            return true;
        }
    }
}
