/*
 * Network-wide V2X settings: a settable country code string, a region identifier and an alias
 * hook.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadNetworkV2XProperties
    {
        string CountryCode { get; set; }
        int RegionID { get; set; }
        bool AddAlias(string PropertyName);
    }
}
