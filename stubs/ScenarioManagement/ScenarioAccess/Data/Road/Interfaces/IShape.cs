// Stand-in for the host's road data model: a shape of a road or junction.
using System.ComponentModel;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IShape : INotifyPropertyChanged
    {
        string Name { get; set; }

        string Description { get; set; }

        int ID { get; set; }

        RoadNetworkTypes Type { get; }

        void ChangeShapeObjectType(ShapeObjectTypes type);
    }
}
