/*
 * Wraps a shape for scripting and owns two child wrappers built in the constructor: a nodes
 * collection and, for road and junction shapes, a position wrapper chosen by the shape's network
 * type. Simple properties pass through to the data shape, and the ID setter checks its write by
 * reading it back. The shape type is derived from the type of the shape object. Disabling
 * invalidates the children before the shape itself.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data;

    /// <summary>
    /// Manages access to elements of the class ASAM::Shape.
    /// </summary>
    [ComVisible(false)]
    public abstract class ShapeBase : AliasElement, IBaseShapeInternal
    {
        /// <summary>
        /// Always created in the constructor over the same data shape.
        /// </summary>
        private NodesAutomation nodes;
        /// <summary>
        /// JunctionShapePositionAutomation for junction shapes, RoadShapePositionAutomation for
        /// road shapes, and null otherwise.
        /// </summary>
        private ShapePositionBase position;

        protected ShapeBase(Data.Road.Shape shape) : base(shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            EncapsulatedObject = shape;
            nodes = new NodesAutomation(EncapsulatedObject);
            if (shape.Type == Data.Road.Interfaces.RoadNetworkTypes.Junction)
            {
                // The shape is cast with as to the junction or road subtype that matches its
                // network type.
                position = new JunctionShapePositionAutomation(shape as Data.Road.JunctionShape);
            }
            else if (shape.Type == Data.Road.Interfaces.RoadNetworkTypes.Road)
            {
                position = new RoadShapePositionAutomation(shape as Data.Road.RoadShape);
            }
        }

        public Data.Road.Shape EncapsulatedObject { get; private set; }

        [DataPropertyName("Description")]
        public string Description
        {
            get
            {
                return EncapsulatedObject.Description;
            }

            set
            {
                EncapsulatedObject.Description = value;
            }
        }

        [DataPropertyName("ID")]
        public int ID
        {
            get
            {
                return EncapsulatedObject.ID;
            }

            // The ID is written and then compared with the request. If the data shape keeps a
            // different ID, for example 7 requested but 3 stored, the setter throws
            // ArgumentOutOfRangeException and the stored ID stays as it is.
            set
            {
                EncapsulatedObject.ID = value;
                if (EncapsulatedObject.ID != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Name")]
        public string Name
        {
            get
            {
                return EncapsulatedObject.Name;
            }

            set
            {
                EncapsulatedObject.Name = value;
            }
        }

        public INodesInternal Nodes
        {
            get
            {
                return nodes;
            }
        }

        /// <summary>
        /// Typed as object; scripts get whichever position wrapper the constructor chose.
        /// </summary>
        public object Position
        {
            get
            {
                return position;
            }
        }

        public ShapeTypesInternal Type
        {
            get
            {
                // Checks the shape object's type in turn. Flexible is reported as Station, and any
                // type not listed falls through to Stationary instead of throwing.
                if (EncapsulatedObject.ShapeObject.Type == Data.Road.Interfaces.ShapeObjectTypes.Continuous)
                {
                    return ShapeTypesInternal.Continuous;
                }
                else if (EncapsulatedObject.ShapeObject.Type == Data.Road.Interfaces.ShapeObjectTypes.Flexible)
                {
                    return ShapeTypesInternal.Station;
                }
                else if (EncapsulatedObject.ShapeObject.Type == Data.Road.Interfaces.ShapeObjectTypes.Discrete)
                {
                    return ShapeTypesInternal.Discrete;
                }
                else if (EncapsulatedObject.ShapeObject.Type == Data.Road.Interfaces.ShapeObjectTypes.Line)
                {
                    return ShapeTypesInternal.Line;
                }
                else if (EncapsulatedObject.ShapeObject.Type == Data.Road.Interfaces.ShapeObjectTypes.RepeatingObject)
                {
                    return ShapeTypesInternal.RepeatingObject;
                }
                else if (EncapsulatedObject.ShapeObject.Type == Data.Road.Interfaces.ShapeObjectTypes.TrajectoryObject)
                {
                    return ShapeTypesInternal.TrajectoryObject;
                }
                return ShapeTypesInternal.Stationary;
            }
        }

        /// <summary>
        /// Child wrappers are invalidated first so scripts holding them also stop working; position
        /// is null for shapes that are neither road nor junction, and then it is skipped.
        /// </summary>
        protected override void DisableElement()
        {
            nodes.IsValid = false;
            if (position != null)
            {
                position.IsValid = false;
            }
            EncapsulatedObject = null;
            base.DisableElement();
        }
    }
}
