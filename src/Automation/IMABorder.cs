/*
 * COM-visible junction border: a settable BorderTypeInternal Type plus read-only access to its
 * outer line properties and junction scenery.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMABorder
    {
        IMALineProperty OuterLine { get; }
        IMAJunctionScenery Scenery { get; }
        BorderTypeInternal Type { get; set; }
    }
}
