/*
 * Guard rail geometry with settable height, initial offset, interval, start and end terminals and
 * orientation flip, while width and type are read-only.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IShapeGeometryGuardRailInternal
    {
        /// <summary>
        /// Terminals here are doubles, unlike the bool terminal flags of terminal based sceneries.
        /// </summary>
        double EndTerminal { get; set; }
        bool FlipOrientation { get; set; }
        double Height { get; set; }
        double InitialOffset { get; set; }
        double Interval { get; set; }
        double StartTerminal { get; set; }
        GeometryTypesInternal Type { get; }
        double Width { get; }
    }
}
