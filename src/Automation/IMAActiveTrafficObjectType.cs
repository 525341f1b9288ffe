/*
 * COM-visible traffic object type chooser: Activate takes a string and returns an object, and
 * AvailableElements supplies the IMATrafficObjectTypes.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAActiveTrafficObjectType
    {
        object ActiveElement { get; }
        IMATrafficObjectTypes AvailableElements { get; }
        object Activate(string Value);
    }
}
