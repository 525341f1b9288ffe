/*
 * COM-visible signal group with settable name and description, a get-only numeric ID and its own
 * get-only signal list.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAV2XSignalGroup
    {
        string Description { get; set; }
        int ID { get; }
        string Name { get; set; }
        IMAV2XSignals Signals { get; }
        bool AddAlias(string PropertyName);
    }
}
