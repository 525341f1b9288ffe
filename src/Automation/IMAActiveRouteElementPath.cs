/*
 * COM-visible chooser over route element paths: AvailableElements lists the IMARouteElementPaths,
 * and Activate takes an untyped item and returns an IMARouteElementPath.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAActiveRouteElementPath
    {
        IMARouteElementPath ActiveElement { get; }
        IMARouteElementPaths AvailableElements { get; }
        IMARouteElementPath Activate(object Item);
    }
}
