/*
 * Exposes one environment section of a road to COM automation and keeps a type-specific scenery
 * wrapper that matches the section's current Type. COM callers go through the explicit IMAScenery
 * members. These re-dispatch through the invoker when it is required, hold an AutomationFlag,
 * check IsValid and then forward to the public ISceneryInternal members. The wrapper is rebuilt
 * from the section's Type at construction, on ChangeObject and whenever the section reports a
 * change of its Type property, and each replaced wrapper is marked invalid first. Activate asks
 * the section handler for a type change and returns the wrapper field afterwards.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// COM clients get IMAScenery as the default interface, and no class interface is generated for
    /// this type.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActiveSceneryAutomation : ValidElement, IMAScenery, ISceneryInternal
    {
        /// <summary>
        /// The explicit interface members ask it whether a call must be re-dispatched and, if so,
        /// re-enter themselves through its Call method.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Performs type changes for this section by position; only ActivateString uses it.
        /// </summary>
        private EnvironmentSectionHandler handler;
        /// <summary>
        /// The type-specific wrapper for EncapsulatedObject, handed out by ActiveElement and
        /// Activate; each replaced instance has IsValid set to false before the field is
        /// overwritten.
        /// </summary>
        private SceneryBase scenery;

        /// <summary>
        /// Die com-vis√ile Eigenschaft gibt die neueste Version des
        /// aktiven Szenario - Element Objekt zurueck.
        /// </summary>
        object IMAScenery.ActiveElement
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // When re-dispatch is required, the getter re-enters itself through the
                    // invoker and returns whatever that call produces.
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<object>(() => ((IMAScenery) this).ActiveElement));
                }
                // The flag is held for the whole body and released by the using block even when
                // the COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ISceneryInternal) this).ActiveElement;
                    }
                    // An object whose IsValid is false reports failure to the COM caller instead
                    // of returning a wrapper.
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <inheritdoc />
        object IMAScenery.Activate(object Type)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Same re-dispatch as ActiveElement, with the Type argument passed through
                // unchanged.
                return m_STAInvoker.Call(new STAInvoker.STACallWrapper<object, object>(((IMAScenery) this).Activate), Type);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Forwards to the public Activate, which accepts string and int arguments.
                    return ((ISceneryInternal) this).Activate(Type);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <param name="segment">Das zu ueberwachende EnvironmentSection - Element.</param>
        /// <param name="handler">Der Handler, der für diese Segmente gesetzt ist.</param>
        public ActiveSceneryAutomation(EnvironmentSection segment, EnvironmentSectionHandler handler)
        {
            // The section is required; the handler is stored as given.
            if (segment == null)
            {
                throw new ArgumentNullException(nameof(segment));
            }
            EncapsulatedObject = segment;
            // Subscribing makes later Type changes rebuild the wrapper; ChangeObject and
            // DisableElement remove this subscription again.
            EncapsulatedObject.PropertyChanged += SceneryPropertyChanged;
            this.handler = handler;
            // Six section types are supported, one wrapper class each; any other type throws a
            // plain Exception after the subscription above is already in place.
            if (EncapsulatedObject.Type == EnvironmentSectionTypes.Alley)
            {
                scenery = new AlleySceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.CountryRoad)
            {
                scenery = new CountryRoadSceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Highway)
            {
                scenery = new HighwaySceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Town)
            {
                scenery = new CitySceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Batter)
            {
                scenery = new BatterSceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Bridge)
            {
                scenery = new BridgeSceneryAutomation(EncapsulatedObject);
            }
            else
            {
                throw new Exception("Not compatible scenery type.");
            }
        }

        /// <summary>
        /// the current Object
        /// </summary>
        public EnvironmentSection EncapsulatedObject { get; private set; }

        /// <summary>
        /// Change the encapsulated section to a new one
        /// </summary>
        /// <param name="section"> the new section</param>
        public void ChangeObject(EnvironmentSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            // Unsubscribing from the old section first keeps its later Type changes from
            // rebuilding the wrapper meant for the new section.
            EncapsulatedObject.PropertyChanged -= SceneryPropertyChanged;

            // Callers still holding the old wrapper see it invalid once this object moves to
            // another section.
            scenery.IsValid = false;
            EncapsulatedObject = section;

            EncapsulatedObject.PropertyChanged += SceneryPropertyChanged;
            // Same type-to-wrapper selection as the constructor, now applied to the new section.
            if (EncapsulatedObject.Type == EnvironmentSectionTypes.Alley)
            {
                scenery = new AlleySceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.CountryRoad)
            {
                scenery = new CountryRoadSceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Highway)
            {
                scenery = new HighwaySceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Town)
            {
                scenery = new CitySceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Batter)
            {
                scenery = new BatterSceneryAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Bridge)
            {
                scenery = new BridgeSceneryAutomation(EncapsulatedObject);
            }
            else
            {
                throw new Exception("Not compatible scenery type.");
            }
        }

        /// <summary>
        /// this method disables the aktiveElement object and all of the created objects
        /// </summary>
        protected override void DisableElement()
        {
            // Invalidates the wrapper, then detaches from the section and drops the reference, so
            // PropertyChanged events from that section no longer reach this object.
            scenery.IsValid = false;
            EncapsulatedObject.PropertyChanged -= SceneryPropertyChanged;
            EncapsulatedObject = null;
        }

        /// <summary>
        /// Keeps the wrapper in step with the section when its Type property changes; changes to
        /// any other property leave the current wrapper in place.
        /// </summary>
        private void SceneryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Type"))
            {
                // The old wrapper is marked invalid before the new one is built, so a reference
                // handed out earlier can no longer pass as current.
                scenery.IsValid = false;
                if (EncapsulatedObject.Type == EnvironmentSectionTypes.Alley)
                {
                    scenery = new AlleySceneryAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == EnvironmentSectionTypes.CountryRoad)
                {
                    scenery = new CountryRoadSceneryAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Highway)
                {
                    scenery = new HighwaySceneryAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Town)
                {
                    scenery = new CitySceneryAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Batter)
                {
                    scenery = new BatterSceneryAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.Type == EnvironmentSectionTypes.Bridge)
                {
                    scenery = new BridgeSceneryAutomation(EncapsulatedObject);
                }
                else
                {
                    throw new Exception("Not compatible scenery type.");
                }
            }
        }

        /// <summary>
        /// Parses case-insensitively, so "highway" and "Highway" both match. Enum.TryParse also
        /// accepts numeric strings: "99" parses to an undefined value, matches no branch and throws
        /// below. A null or unknown name makes TryParse fail and throws at the end.
        /// </summary>
        private object ActivateString(string type)
        {
            if (Enum.TryParse(type, true, out SceneryTypesInternal enumType))
            {
                if (enumType == SceneryTypesInternal.Alley)
                {
                    // Requesting the type the section already has changes nothing and just returns
                    // the current wrapper.
                    if (EncapsulatedObject.Type != EnvironmentSectionTypes.Alley)
                    {
                        scenery.IsValid = false;
                        // The handler is addressed with the section's Index minus one; for
                        // example, a section with Index 3 is changed at position 2.
                        handler.ChangeType(EncapsulatedObject.Index - 1, EnvironmentSectionTypes.Alley);
                    }
                }
                else if (enumType == SceneryTypesInternal.Highway)
                {
                    if (EncapsulatedObject.Type != EnvironmentSectionTypes.Highway)
                    {
                        scenery.IsValid = false;
                        handler.ChangeType(EncapsulatedObject.Index - 1, EnvironmentSectionTypes.Highway);
                    }
                }
                else if (enumType == SceneryTypesInternal.CountryRoad)
                {
                    if (EncapsulatedObject.Type != EnvironmentSectionTypes.CountryRoad)
                    {
                        scenery.IsValid = false;
                        handler.ChangeType(EncapsulatedObject.Index - 1, EnvironmentSectionTypes.CountryRoad);
                    }
                }
                else if (enumType == SceneryTypesInternal.Bridge)
                {
                    if (EncapsulatedObject.Type != EnvironmentSectionTypes.Bridge)
                    {
                        scenery.IsValid = false;
                        handler.ChangeType(EncapsulatedObject.Index - 1, EnvironmentSectionTypes.Bridge);
                    }
                }
                else if (enumType == SceneryTypesInternal.Batter)
                {
                    if (EncapsulatedObject.Type != EnvironmentSectionTypes.Batter)
                    {
                        scenery.IsValid = false;
                        handler.ChangeType(EncapsulatedObject.Index - 1, EnvironmentSectionTypes.Batter);
                    }
                }
                else if (enumType == SceneryTypesInternal.City)
                {
                    // The internal name City maps onto the section type Town; the other five names
                    // match one-to-one.
                    if (EncapsulatedObject.Type != EnvironmentSectionTypes.Town)
                    {
                        scenery.IsValid = false;
                        handler.ChangeType(EncapsulatedObject.Index - 1, EnvironmentSectionTypes.Town);
                    }
                }
                else
                {
                    // A parsed value that names no supported member, such as an undefined number,
                    // is rejected here.
                    throw new ArgumentOutOfRangeException();
                }

                // Returns whatever the field holds after the handler call; if that call raised a
                // Type change on this section, SceneryPropertyChanged will already have swapped in
                // the new wrapper.
                return scenery;
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <inheritdoc />
        public object Activate(object Type)
        {
            // Strings go straight to name parsing; an int is first turned into its enum member
            // name, so the value of SceneryTypesInternal.Highway becomes "Highway".
            if (Type is string type)
            {
                return ActivateString(type);
            }
            if (Type is int)
            {
                // Enum.GetName returns null for a number with no defined member, which falls
                // through to the exception.
                string name = Enum.GetName(typeof(SceneryTypesInternal), (int) Type);
                if (name != null && !name.Equals(string.Empty))
                {
                    return ActivateString(name);
                }
            }
            // Null, other integer types such as long or short, and any other object end here.
            throw new ArgumentOutOfRangeException();
        }

        /// <inheritdoc />
        public object ActiveElement => scenery;
    }
}
