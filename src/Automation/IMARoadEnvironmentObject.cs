/*
 * Environment object with description, name and several integer identifiers, an advanced position,
 * a traffic object type, and an object-typed lane mapping with its own enable flag.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadEnvironmentObject
    {
        string Description { get; set; }
        /// <summary>
        /// LaneMapping is typed as object, so the shape of the mapping value is not fixed by this
        /// signature.
        /// </summary>
        object LaneMapping { get; set; }
        bool LaneMappingEnabled { get; set; }
        string Name { get; set; }
        int ObjectID { get; set; }
        int ParentID { get; set; }
        IMARoadReferencePointAdvanced Position { get; }
        int StreamID { get; set; }
        IMAActiveTrafficObjectType TrafficObjectType { get; }
        bool AddAlias(string PropertyName);
    }
}
