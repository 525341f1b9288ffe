// Stand-in for the host's road data model: a dashed line whose gaps have a second color.
using System.Drawing;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface IBicolorLine : IDashLine
    {
        Color GapColor { get; set; }
    }
}
