using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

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
