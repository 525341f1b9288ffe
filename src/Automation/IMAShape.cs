/*
 * Shape holder with an object-typed active element, Activate by object, and Export to a path with
 * an overwrite flag.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAShape
    {
        object ActiveElement { get; }
        object Activate(object Type);
        bool Export(string Path, bool OverwriteExisting);
    }
}
