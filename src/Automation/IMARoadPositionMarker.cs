/*
 * Position marker with settable description, ID and name, a basic reference position that cannot
 * be replaced, and an alias hook.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadPositionMarker
    {
        string Description { get; set; }
        int ID { get; set; }
        string Name { get; set; }
        IMARoadReferencePointBasic Position { get; }
        bool AddAlias(string PropertyName);
    }
}
