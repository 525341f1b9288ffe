/*
 * Exposes a country-road environment section to COM automation clients through the explicit
 * IMACountryRoadScenery members. Each of these members first asks m_STAInvoker whether the call
 * must be marshalled; if so, it wraps a call to the same member and lets the invoker run it, so
 * the real work happens only in the non-marshalled branch. That branch holds an AutomationFlag for
 * the duration of the call, throws a COMException when IsValid is false, and otherwise forwards to
 * the internal scenery interfaces. The constructor builds the reflector-post, bridge and forest
 * child wrappers once from the encapsulated section, and DisableElement invalidates all three
 * along with this object.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ModelDesk.Shared.Automation.Internal;
using System.Runtime.CompilerServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Automation class wrapping a <see cref="EnvironmentSection"/> of type country road.
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(IMACountryRoadScenery))]
    [ClassInterface(ClassInterfaceType.None)]
    public class CountryRoadSceneryAutomation : PredefinedSceneryBase, IMACountryRoadScenery, ICountryRoadSceneryInternal
    {
        /// <summary>
        /// Child wrappers built once in the constructor and returned by the public ReflectorPost,
        /// Bridge and Trees properties, so repeated reads hand out the same instances;
        /// DisableElement marks each of them invalid.
        /// </summary>
        private ReflectorPostAutomation reflectorPost;
        private BridgeItemAutomation bridgeItem;
        private ForestAutomation forest;

        /// <summary>
        /// Each instance owns its own invoker, which both reports whether the current call needs
        /// marshalling and performs the marshalled call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Automation API

        /// <summary>
        /// Gets the bridge item of the predefined country road scenery.
        /// </summary>
        IMABridgeItem IMACountryRoadScenery.Bridge
        {
            get
            {
                // When marshalling is needed, the wrapped lambda reads this same property again;
                // the code relies on InvokeRequired being false when the invoker runs it, which
                // ends the recursion after one hop.
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<IMABridgeItem>(() => ((IMACountryRoadScenery)this).Bridge);
                    return m_STAInvoker.Call(d);
                }
                // Creating the flag in a using block disposes it on every exit path, including the
                // COMException thrown below.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Reads the bridge through the internal interface and casts it to its COM
                        // interface; an object that does not implement IMABridgeItem would fail
                        // here with an InvalidCastException rather than return null.
                        return (IMABridgeItem)((IBridgeItemBasedSceneryInternal)this).Bridge;
                    }
                    // Reached only when IsValid is false, so the client gets a failed COM call
                    // instead of data from an invalidated section.
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets or sets the embankment width of the predefined country road as a double value.
        /// </summary>
        double IMACountryRoadScenery.EmbankmentWidth
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMACountryRoadScenery)this).EmbankmentWidth);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Embankment width is stored by the predefined-scenery layer, so it is
                        // read through IPredefinedSceneryInternal rather than the base-scenery
                        // interface used for Length or Name.
                        return ((IPredefinedSceneryInternal)this).EmbankmentWidth;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use the void wrapper: the new value is passed to the invoker as an
                    // argument and reaches the lambda as setValue, which then assigns through this
                    // same explicit property.
                    var d = new STAInvoker.STACallWrapperVoid<double>(setValue => { ((IMACountryRoadScenery)this).EmbankmentWidth = setValue; });
                    m_STAInvoker.Call(d, value);
                    // Returning here keeps the assignment from also running on the calling thread
                    // after the marshalled call has finished.
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IPredefinedSceneryInternal)this).EmbankmentWidth = value;
                        // Returning after a successful assignment is what keeps control from
                        // falling through to the exception.
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets the index of the predefined scenery.
        /// </summary>
        int IMACountryRoadScenery.Index
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<int>(() => ((IMACountryRoadScenery)this).Index);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Index is read-only on the COM side and comes straight from the
                        // base-scenery interface.
                        return ((IBaseSceneryInternal)this).Index;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets or sets the length of the predefined scenery.
        /// </summary>
        double IMACountryRoadScenery.Length
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMACountryRoadScenery)this).Length);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Length is read from, and written to, the base-scenery interface, so any
                        // limits on it are enforced there.
                        return ((IBaseSceneryInternal)this).Length;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Marshals the write exactly as the embankment-width setter does.
                    var d = new STAInvoker.STACallWrapperVoid<double>(setValue => { ((IMACountryRoadScenery)this).Length = setValue; });
                    m_STAInvoker.Call(d, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).Length = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets or sets the name of the predefined scenery.
        /// </summary>
        string IMACountryRoadScenery.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<string>(() => ((IMACountryRoadScenery)this).Name);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The name passes through unchanged in both directions.
                        return ((IBaseSceneryInternal)this).Name;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string value is handed to the invoker as the lambda's argument, just as
                    // the double values are in the other setters.
                    var d = new STAInvoker.STACallWrapperVoid<string>(setValue => { ((IMACountryRoadScenery)this).Name = setValue; });
                    m_STAInvoker.Call(d, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).Name = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets the reflector post of the predefined country road scenery.
        /// </summary>
        IMAReflectorPost IMACountryRoadScenery.ReflectorPost
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<IMAReflectorPost>(() => ((IMACountryRoadScenery)this).ReflectorPost);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The reflector post comes from the internal interface and is cast to
                        // IMAReflectorPost; the cast fails with an InvalidCastException if that
                        // interface is not implemented.
                        return (IMAReflectorPost)((IReflectorPostBasedSceneryInternal)this).ReflectorPost;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets the s position of the predefined scenery.
        /// </summary>
        /// <remarks>
        /// The s position is the distance from sections beginning to the sections start point.
        /// </remarks>
        double IMACountryRoadScenery.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMACountryRoadScenery)this).S);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // S is read-only here; there is no setter, so COM clients cannot move the
                        // section's start.
                        return ((IBaseSceneryInternal)this).S;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets or sets the scenery side position of <see cref="PredefinedSceneryBase"/>.
        /// </summary>
        /// <value>
        /// An element of <see cref="ScenerySideSelectionTypesInternal"/>.
        /// </value>
        /// <seealso cref="torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESPredefined"/>
        ScenerySideSelectionTypesInternal IMACountryRoadScenery.SideSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Side selection, like embankment width, is held by the predefined-scenery
                    // layer rather than the base scenery.
                    var d = new STAInvoker.STACallWrapper<ScenerySideSelectionTypesInternal>(() => ((IMACountryRoadScenery)this).SideSelection);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The enum value is returned as stored, without range checking or mapping.
                        return ((IPredefinedSceneryInternal)this).SideSelection;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapperVoid<ScenerySideSelectionTypesInternal>(setValue => { ((IMACountryRoadScenery)this).SideSelection = setValue; });
                    m_STAInvoker.Call(d, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IPredefinedSceneryInternal)this).SideSelection = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets or sets the speed limit of the predefined scenery.
        /// </summary>
        /// <value>
        /// -1 means there is no limit (in km/h)
        /// </value>
        double IMACountryRoadScenery.SpeedLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Marshals the read the same way as the other getters.
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMACountryRoadScenery)this).SpeedLimit);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The value passes through untouched, so the no-limit marker from the
                        // remarks is not interpreted at this level.
                        return ((IBaseSceneryInternal)this).SpeedLimit;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapperVoid<double>(setValue => { ((IMACountryRoadScenery)this).SpeedLimit = setValue; });
                    m_STAInvoker.Call(d, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IBaseSceneryInternal)this).SpeedLimit = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets the forest item of <see cref="PredefinedSceneryBase"/>.
        /// </summary>
        IMAForest IMACountryRoadScenery.Trees
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<IMAForest>(() => ((IMACountryRoadScenery)this).Trees);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Reads the forest through ICountryRoadSceneryInternal, which this class
                        // declares, and casts it to IMAForest for the client.
                        return (IMAForest)((ICountryRoadSceneryInternal)this).Trees;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets the type of the predefined scenery.
        /// </summary>
        /// <value>
        /// An element of <see cref="SceneryTypesInternal"/>, indicating the type of the predefined scenery.
        /// </value>
        SceneryTypesInternal IMACountryRoadScenery.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<SceneryTypesInternal>(() => ((IMACountryRoadScenery)this).Type);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // The type is read-only; for objects built by this constructor it is the
                        // country-road type checked there.
                        return ((IBaseSceneryInternal)this).Type;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Tries to add a property of the connected <see cref="aliases.AliasObject"/> as an alias element (<see cref="Alias"/>) to the list
        ///  of selected aliases (<see cref="aliases.ModelAliases.SelectedAliases"/>).
        /// </summary>
        /// <param name="PropertyName">
        /// the name of the alias to add.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the alias was successfully added, otherwise <see langword="false"/>.
        /// </returns>
        /// <seealso cref="torneTec.ModelDesk.Shared.Automation.IMABaseAliasElement.AddAlias(string)" />
        bool IMACountryRoadScenery.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // A method group replaces the lambda here; the invoker passes PropertyName to it
                // on the target thread.
                var d = new STAInvoker.STACallWrapper<bool, string>(((IMACountryRoadScenery)this).AddAlias);
                return m_STAInvoker.Call(d, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // The bool result comes from the alias layer; false means that layer did not
                    // add the alias.
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor runs before the type check below, so a section of the wrong type
        /// has already reached the base when the ArgumentException is thrown.
        /// </summary>
        public CountryRoadSceneryAutomation(EnvironmentSection scenery) : base(scenery)
        {
            // The check compares the section's Type enum, so only sections that report the
            // country-road type get past it.
            if (scenery.Type != EnvironmentSectionTypes.CountryRoad)
            {
                throw new ArgumentException("Scenery is not of type country road.");
            }
            // The casts rely on the base exposing the given section as EncapsulatedObject and on a
            // country-road-typed section being an ESPredefinedCountryRoad; if either were false,
            // the cast would throw InvalidCastException.
            reflectorPost = new ReflectorPostAutomation(((ESPredefinedCountryRoad)EncapsulatedObject).ReflectorPost);
            bridgeItem = new BridgeItemAutomation(((ESPredefinedCountryRoad)EncapsulatedObject).Bridge);
            // The forest wrapper receives the whole country-road section, while the other two
            // wrappers receive only their own sub-item.
            forest = new ForestAutomation((ESPredefinedCountryRoad)EncapsulatedObject);
        }

        #endregion

        #region AliasElement

        /// <summary>
        /// Performs custom clean-up code when this object is invalidated.
        /// </summary>
        protected override void DisableElement()
        {
            // The children are invalidated before the base clean-up, so after invalidation their
            // COM members also refuse calls instead of working on the section.
            reflectorPost.IsValid = false;
            bridgeItem.IsValid = false;
            forest.IsValid = false;
            // The base clean-up runs last, after all three children have been disabled.
            base.DisableElement();
        }
        #endregion
        /// <summary>
        /// Gets the bridge item of <see cref="PredefinedSceneryBase"/>.
        /// </summary>
        /// <value>
        /// The country road scenery bridge item.
        /// </value>
        /// <seealso cref="BridgeItemAutomation"/>
        /// <seealso cref="torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESPredefined.Bridge"/>
        public IBridgeItemInternal Bridge
        {
            // There is no marshalling or validity check here, so internal callers still get the
            // wrapper after invalidation; only the COM-facing members reject calls.
            get { return bridgeItem; }
        }
        /// <summary>
        /// Gets the reflector post item of <see cref="PredefinedSceneryBase"/>.
        /// </summary>
        /// <value>
        /// The predefined scenery reflector post item.
        /// </value>
        /// <seealso cref="ReflectorPostAutomation"/>
        /// <seealso cref="torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESPredefined.ReflectorPost"/>
        public IReflectorPostInternal ReflectorPost
        {
            // Returns the same reflector-post instance every time; it is never replaced after
            // construction.
            get { return reflectorPost; }
        }
        /// <summary>
        /// Gets the forest item of <see cref="CountryRoadSceneryAutomation"/>.
        /// </summary>
        /// <value>
        /// The country road scenery forest item.
        /// </value>
        /// <seealso cref="ForestAutomation"/>
        /// <seealso cref="torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESPredefinedCountryRoad.Trees"/>
        public IForestInternal Trees
        {
            // Returns the constructor's forest wrapper, which is the object the COM Trees member
            // casts to IMAForest.
            get { return forest; }
        }
    }

}
