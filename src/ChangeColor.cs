using System.Drawing;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines the C# delegate ChangeColor.
    /// </summary>
    /// <param name="color">A color object.</param>
    public delegate void ChangeColor(Color color);
}
