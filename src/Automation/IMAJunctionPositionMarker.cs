/*
 * COM-visible junction position marker with settable Name, Description and integer ID, and an X/Y
 * position.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionPositionMarker
    {
        string Description { get; set; }
        int ID { get; set; }
        string Name { get; set; }
        IMAJunctionReferencePointBasic Position { get; }
        bool AddAlias(string PropertyName);
    }
}
