/*
 * Common script wrapper for the environment sections of a road. It holds the data section and
 * passes its name, length and speed limit through unchanged. The section type is translated into
 * the scripting enumeration, and the index and start position S are exposed read-only. Derived
 * sceneries, such as the predefined one, read the same protected EncapsulatedObject, so once
 * DisableElement clears it, accessors that use it throw NullReferenceException.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data;
    /// <summary>
    /// Manages access to elements of the class ASAM::EnvironmentSection.
    /// </summary>
    [ComVisible(false)]
    public abstract class SceneryBase : AliasElement, IBaseSceneryInternal
    {
        /// <summary>
        /// Protected so that derived sceneries work on the same data section; it is null only after
        /// DisableElement.
        /// </summary>
        protected Data.Road.EnvironmentSection EncapsulatedObject;

        protected SceneryBase(Data.Road.EnvironmentSection scenery) : base(scenery)
        {
            if (scenery == null)
            {
                throw new ArgumentNullException("scenery");
            }
            EncapsulatedObject = scenery;
        }

        /// <summary>
        /// Clears this wrapper's reference before the base class disables the element.
        /// </summary>
        protected override void DisableElement()
        {
            EncapsulatedObject = null;
            base.DisableElement();
        }

        [DataPropertyName("Name")]
        public string Name
        {
            get
            {
                return EncapsulatedObject.Name;
            }

            // Written straight through, with no uniqueness check or read-back, unlike the name
            // setter of road network elements.
            set
            {
                EncapsulatedObject.Name = value;
            }
        }

        public int Index
        {
            get
            {
                return EncapsulatedObject.Index;
            }
        }

        public SceneryTypesInternal Type
        {
            get
            {
                // Each data type is compared in turn. Some names differ between the layers:
                // Scenery reads as ASAM, PredefinedScenery as Predefined and SplinedScenery as
                // Spline. A type not listed throws ArgumentOutOfRangeException.
                if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.Scenery)
                {
                    return SceneryTypesInternal.ASAM;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.JunctionScenery)
                {
                    return SceneryTypesInternal.JunctionScenery;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.PredefinedScenery)
                {
                    return SceneryTypesInternal.Predefined;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.SplinedScenery)
                {
                    return SceneryTypesInternal.Spline;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.LRFScenery)
                {
                    return SceneryTypesInternal.LRF;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.DefaultScenery)
                {
                    return SceneryTypesInternal.Default;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.Alley)
                {
                    return SceneryTypesInternal.Alley;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.Highway)
                {
                    return SceneryTypesInternal.Highway;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.CountryRoad)
                {
                    return SceneryTypesInternal.CountryRoad;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.Bridge)
                {
                    return SceneryTypesInternal.Bridge;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.Batter)
                {
                    return SceneryTypesInternal.Batter;
                }
                else if (EncapsulatedObject.Type == Data.Road.Interfaces.EnvironmentSectionTypes.Town)
                {
                    // Town is the section type the scripting name City activates.
                    return SceneryTypesInternal.City;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Length")]
        public double Length
        {
            get
            {
                return EncapsulatedObject.Length;
            }

            // Passed on without any range check here; the same holds for SpeedLimit.
            set
            {
                EncapsulatedObject.Length = value;
            }
        }

        /// <summary>
        /// Read-only, taken from the data section; this wrapper offers no setter.
        /// </summary>
        public double S
        {
            get
            {
                return EncapsulatedObject.S;
            }
        }

        [DataPropertyName("SpeedLimit")]
        public double SpeedLimit
        {
            get
            {
                return EncapsulatedObject.SpeedLimit;
            }

            set
            {
                EncapsulatedObject.SpeedLimit = value;
            }
        }
    }
}
