/*
 * COM-visible traffic light controller exposing only its get-only signal group collection.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XTrafficLightController
    {
        IMAV2XSignalGroups SignalGroups { get; }
    }
}
