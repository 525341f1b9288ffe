// Stand-in for the host's road data model: a single line; the base of all line kinds.
using System.ComponentModel;
using System.Drawing;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ISolidLine : IPropertyReferenceContainer, INotifyPropertyChanged
    {
        SingleLineTypes Type { get; }

        double Offset { get; set; }

        double Width { get; set; }

        Color LineColor { get; set; }
    }
}
