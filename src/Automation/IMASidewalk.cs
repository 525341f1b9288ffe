/*
 * Sidewalk settings with settable distance, texture and width, plus an alias hook.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMASidewalk
    {
        double Distance { get; set; }
        SidewalkTextureTypeInternal Texture { get; set; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
