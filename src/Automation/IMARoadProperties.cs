/*
 * Two settable road values, Friction and TireParameter, with no alias method.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadProperties
    {
        double Friction { get; set; }
        TireParameterTypesInternal TireParameter { get; set; }
    }
}
