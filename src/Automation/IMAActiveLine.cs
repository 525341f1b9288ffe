/*
 * COM-visible line selector: Activate takes a LineTypesInternal kind and returns an untyped
 * object; ActiveElement is read-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAActiveLine
    {
        object ActiveElement { get; }
        object Activate(LineTypesInternal Type);
    }
}
