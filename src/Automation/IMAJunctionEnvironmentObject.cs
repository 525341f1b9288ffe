/*
 * COM-visible object placed in a junction: name, description and the integer ObjectID, ParentID
 * and StreamID are settable, and its position and traffic object type come as sub-objects.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionEnvironmentObject
    {
        string Description { get; set; }
        string Name { get; set; }
        int ObjectID { get; set; }
        int ParentID { get; set; }
        IMAJunctionEnvironmentObjectReferencePoint Position { get; }
        int StreamID { get; set; }
        IMAActiveTrafficObjectType TrafficObjectType { get; }
        bool AddAlias(string PropertyName);
    }
}
