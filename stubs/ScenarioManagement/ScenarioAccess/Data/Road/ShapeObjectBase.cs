// Stand-in for the host's road data model: the kind-specific part of a shape (line, continuous, repeating or trajectory object).
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ShapeObjectBase : Element
    {
        protected ShapeObjectBase(Shape shape)
        {
            Shape = shape;
        }

        /// <summary>
        /// The shape this object gives its kind to.
        /// </summary>
        public Shape Shape { get; }

        public abstract ShapeObjectTypes Type { get; }

        public static ShapeObjectBase Create(ShapeObjectTypes type, Shape shape)
        {
            switch (type)
            {
                case ShapeObjectTypes.Line:
                    return new FreeLineObject(shape);
                case ShapeObjectTypes.ContinuousObject:
                    return new ContinuousObject(shape);
                case ShapeObjectTypes.RepeatingObject:
                    return new RepeatingObject(shape);
                case ShapeObjectTypes.TrajectoryObject:
                    return new TrajectoryObject(shape);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
