// Stand-in for the host's road data model: one line of a lane border and the space to the next line.
using System.ComponentModel;
using System.Drawing;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ILineConnector : IPropertyReferenceContainer, INotifyPropertyChanged
    {
        ISolidLine Line { get; }

        ILineConnector AdditionalConnector { get; }

        double LineDistance { get; set; }

        double Margin { get; set; }

        Color LineDistanceColor { get; set; }

        LineDistanceTextureTypes LineDistanceTexture { get; set; }

        void ChangeLineType(SingleLineTypes lineType);
    }
}
