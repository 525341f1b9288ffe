// Stand-in for the host's road data model: a shape of a road or junction.
using System.ComponentModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IShape : INotifyPropertyChanged
    {
        int ID { get; set; }

        void ChangeShapeObjectType(ShapeObjectTypes type);
    }
}
