// Stand-in for the host's road data model: the shapes of a road or junction.
using System.Collections.ObjectModel;
using System.Linq;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class RoadNetworkElement
    {
        private ObservableCollection<IShape> shapeList;
        private ReadOnlyObservableCollectionWithPublicEvents<IShape> readOnlyShapeList;

        public ReadOnlyObservableCollectionWithPublicEvents<IShape> ReadOnlyShapeList
        {
            get
            {
                if (readOnlyShapeList == null)
                {
                    shapeList = new ObservableCollection<IShape>();
                    readOnlyShapeList = new ReadOnlyObservableCollectionWithPublicEvents<IShape>(shapeList);
                }
                return readOnlyShapeList;
            }
        }

        /// <summary>
        /// Appends a new line shape (a road shape on a road, a junction shape on a junction) with the
        /// next free ID and a name made from it.
        /// </summary>
        public IShape CreateShape()
        {
            Shape shape = RoadNetworkTypes == RoadNetworkTypes.Junction ? new JunctionShape() : new RoadShape();
            shape.ID = NextShapeID();
            shape.Name = "Shape " + shape.ID;
            return AddShape(shape);
        }

        /// <summary>
        /// Appends a shape made for this kind of element that has no owner yet; an ID that is not
        /// positive or that another shape has is replaced by the next free one. Returns the shape,
        /// or null where it is not taken.
        /// </summary>
        public IShape AddShape(IShape shape)
        {
            Shape newShape = shape as Shape;
            if (newShape == null || newShape.Owner != null || newShape.Type != RoadNetworkTypes)
            {
                return null;
            }
            if (newShape.ID <= 0 || ReadOnlyShapeList.Any(other => other.ID == newShape.ID))
            {
                newShape.ID = NextShapeID();
            }
            newShape.Owner = this;
            shapeList.Add(newShape);
            return newShape;
        }

        public bool DeleteShape(IShape shape)
        {
            int index = ReadOnlyShapeList.IndexOf(shape);
            return index >= 0 && DeleteShapeAt(index);
        }

        public bool DeleteShapeAt(int index)
        {
            if (index < 0 || index >= ReadOnlyShapeList.Count)
            {
                return false;
            }
            Shape shape = (Shape)shapeList[index];
            shapeList.RemoveAt(index);
            shape.Owner = null;
            return true;
        }

        private int NextShapeID()
        {
            return ReadOnlyShapeList.Count == 0 ? 1 : ReadOnlyShapeList.Max(shape => shape.ID) + 1;
        }
    }
}
