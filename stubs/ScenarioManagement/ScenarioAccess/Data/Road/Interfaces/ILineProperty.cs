// Stand-in for the host's road data model: the lines that mark one lane border.
using System.ComponentModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public interface ILineProperty : IPropertyReferenceContainer, INotifyPropertyChanged
    {
        ILineConnector LineConnector { get; }

        int LineCount { get; set; }

        LineTypes LineType { get; set; }

        double WidthOfLine { get; }
    }
}
