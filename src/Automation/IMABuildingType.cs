/*
 * COM-visible building type chooser: Activate takes and returns object, and ActiveElement reads
 * back untyped.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABuildingType
    {
        object Activate(object Type);
        object ActiveElement { get; }
    }
}
