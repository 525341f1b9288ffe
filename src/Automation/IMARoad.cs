/*
 * Contract for one road. It has editable metadata and lane counts, and read-only collections for
 * connection points, lane sections, segments, shapes, sceneries, objects, markers and surfaces. It
 * also has height and lateral slope profiles and a type.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    /// <summary>
    /// ComVisible(true) exposes this interface to COM. .NET exports it as a dual interface by
    /// default, so its member order fixes vtable slots and dispatch IDs; moving members changes
    /// what early-bound clients call.
    /// </summary>
    [ComVisible(true)]
    public interface IMARoad
    {
        string Author { get; set; }
        IMAConnectionPoints ConnectionPoints { get; }
        string CreationDate { get; }
        string Description { get; set; }
        IMAHeightProfile HeightProfile { get; }
        IMALaneSections LaneSections { get; }
        IMALateralSlopeProfile LateralSlopeProfile { get; }
        double Length { get; }
        string Name { get; set; }
        int NumberOfDirectLanes { get; set; }
        int NumberOfOncomingLanes { get; set; }
        IMARoadEnvironmentObjects Objects { get; }
        IMAPositionMarkers PositionMarker { get; }
        /// <summary>
        /// RoadIsClosed has no setter; the signature offers CloseRoad, which returns a bool, to
        /// request closing.
        /// </summary>
        bool RoadIsClosed { get; }
        IMASurfaceProperties RoadSurface { get; }
        IMASceneries Sceneries { get; }
        IMASegments Segments { get; }
        IMAShapes Shapes { get; }
        IMAStartParameter StartParameter { get; }
        IMASurfaces Surface { get; }
        RoadNetworkElementTypesInternal Type { get; }
        bool AddAlias(string PropertyName);
        bool CloseRoad();
        void ResetLaneLinksToDefault();
    }
}
