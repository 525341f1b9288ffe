/*
 * COM-visible junction scenery chooser: Activate takes and returns object, and ActiveElement is
 * untyped.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionScenery
    {
        object ActiveElement { get; }
        object Activate(object Type);
    }
}
