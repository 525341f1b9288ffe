/*
 * COM-visible junction: name, author, description and automatic adaption are settable,
 * CreationDate is a read-only string, and borders, connection points, surfaces, shapes, objects,
 * position markers, reference point, start parameter and V2X are reached as sub-objects.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunction
    {
        string Author { get; set; }
        bool AutomaticAdaptionEnabled { get; set; }
        IMABorders Borders { get; }
        IMAConnectionPoints ConnectionPoints { get; }
        string CreationDate { get; }
        string Description { get; set; }
        bool IsConsistent { get; }
        IMASurfaceProperties JunctionSurface { get; }
        string Name { get; set; }
        IMAJunctionEnvironmentObjects Objects { get; }
        IMAPositionMarkers PositionMarker { get; }
        IMAJunctionReferencePoint ReferencePoint { get; }
        IMAShapes Shapes { get; }
        IMAJunctionStartParameter StartParameter { get; }
        IMASurfaces Surface { get; }
        RoadNetworkElementTypesInternal Type { get; }
        IMAJunctionV2XProperties V2X { get; }
        void AdaptProperties();
        bool AddAlias(string PropertyName);
        /// <summary>
        /// FindValidReferencePoint and MoveReferencePoint(X, Y) report success as bool, while
        /// AdaptProperties and ResetLaneLinksToDefault return nothing.
        /// </summary>
        bool FindValidReferencePoint();
        bool MoveReferencePoint(double X, double Y);
        void ResetLaneLinksToDefault();
    }
}
