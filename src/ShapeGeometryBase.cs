/*
 * Base wrapper for the geometry of continuous shape objects. It holds the data object and
 * translates its geometry type into the scripting enumeration. In this file the Data alias points
 * at the Road namespace, so Data.ContinuousObject is the road data type.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

    /// <summary>
    /// Manages access to elements of the class ASAM::Shape::Geometry.
    /// </summary>
    [ComVisible(false)]
    public abstract class ShapeGeometryBase : AliasElement
    {
        protected ShapeGeometryBase(Data.ContinuousObject value) : base(value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            EncapsulatedObject = value;
        }

        /// <summary>
        /// Protected for derived geometry wrappers. It is set once by the constructor and cleared
        /// by DisableElement, after which Type throws NullReferenceException.
        /// </summary>
        protected Data.ContinuousObject EncapsulatedObject { get; private set; }

        public GeometryTypesInternal Type
        {
            get
            {
                // Most names match one to one, but Clothoid is reported as Spiral. Any geometry
                // type not listed reads as Unknown instead of throwing.
                switch (EncapsulatedObject.GeometryType)
                {
                    case Data.Interfaces.GeometryTypes.ConcreteBarrier:
                        {
                            return GeometryTypesInternal.ConcreteBarrier;
                        }

                    case Data.Interfaces.GeometryTypes.YellowBarrier:
                        {
                            return GeometryTypesInternal.YellowBarrier;
                        }

                    case Data.Interfaces.GeometryTypes.RedAndWhiteBarrier:
                        {
                            return GeometryTypesInternal.RedAndWhiteBarrier;
                        }

                    case Data.Interfaces.GeometryTypes.GuardRail:
                        {
                            return GeometryTypesInternal.GuardRail;
                        }

                    case Data.Interfaces.GeometryTypes.CustomGeometry:
                        {
                            return GeometryTypesInternal.CustomGeometry;
                        }

                    case Data.Interfaces.GeometryTypes.Circle:
                        {
                            return GeometryTypesInternal.Circle;
                        }

                    case Data.Interfaces.GeometryTypes.CurveProfile:
                        {
                            return GeometryTypesInternal.CurveProfile;
                        }

                    case Data.Interfaces.GeometryTypes.SuperElevation:
                        {
                            return GeometryTypesInternal.SuperElevation;
                        }

                    case Data.Interfaces.GeometryTypes.Clothoid:
                        {
                            return GeometryTypesInternal.Spiral;
                        }

                    default:
                        {
                            return GeometryTypesInternal.Unknown;
                        }
                }
            }
        }

        /// <summary>
        /// The reference is cleared before the base class disables the element, so derived wrappers
        /// can no longer reach the data object.
        /// </summary>
        protected override void DisableElement()
        {
            EncapsulatedObject = null;
            base.DisableElement();
        }
    }
}
