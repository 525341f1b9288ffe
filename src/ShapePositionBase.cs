using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

    /// <summary>
    /// Manages access to elements of the class ASAM::Shape::Position which are inherited from the class ASAM::PlacedObject.
    /// </summary>
    [ComVisible(false)]
    public abstract class ShapePositionBase : AliasElement
    {
        protected ShapePositionBase(Data.Shape shape) : base(shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            EncapsulatedObject = shape;
        }

        public Data.Shape EncapsulatedObject { get; private set; }

        /// <summary>
        /// Only the reference is cleared; the base DisableElement is not called here.
        /// </summary>
        protected override void DisableElement()
        {
            EncapsulatedObject = null;
        }
    }
}
