/*
 * Wraps a predefined settlement scenery as a COM-visible building-type object that lets automation
 * clients switch the settlement between metro, urban and rural, and fetch the matching scenery
 * wrapper. The constructor and the PropertyChanged handler both map the current SettlementType to
 * a new Metro, Urban or Rural scenery automation object held in buildingType. A type change made
 * anywhere on the scenery therefore swaps the active wrapper. Each COM member is marshalled to the
 * STA thread when needed, checked for validity, and then handled through IBuildingTypeInternal.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using static torneTec.Common.Automation.STAInvoker;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Represents a building type.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMABuildingType))]
    public class BuildingTypeAutomation : ValidElement, IMABuildingType, IBuildingTypeInternal
    {
        /// <summary>
        /// Per-instance invoker; its InvokeRequired tells each COM member whether to re-enter
        /// itself on the STA thread through Call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        private ESPredefinedSettlement encapsulatedObject;

        /// <summary>
        /// Wrapper for the current settlement type, replaced whenever SettlementType changes; null
        /// when the constructor sees a type other than metro, urban or rural.
        /// </summary>
        private BuildingTypeBase buildingType;


        public BuildingTypeAutomation(ESPredefinedSettlement scenery)
        {
            if (scenery == null)
            {
                throw new ArgumentNullException("scenery");
            }

            encapsulatedObject = scenery;

            // Subscribed before the wrapper is chosen, so later SettlementType changes rebuild
            // buildingType; DisableElement removes this handler again.
            encapsulatedObject.PropertyChanged += SceneryPropertyChanged;

            if (encapsulatedObject.SettlementType == ESSettlementTypes.Metro)
            {
                buildingType = new CityMetroSceneryAutomation(encapsulatedObject);
            }
            else if (encapsulatedObject.SettlementType == ESSettlementTypes.Urban)
            {
                buildingType = new CityUrbanSceneryAutomation(encapsulatedObject);
            }
            else if (encapsulatedObject.SettlementType == ESSettlementTypes.Rural)
            {
                buildingType = new CityRuralSceneryAutomation(encapsulatedObject);
            }
        }
        /// <summary>
        /// Marks the current scenery wrapper invalid, then detaches from the scenery; unsubscribing
        /// must come before clearing encapsulatedObject, because the handler dereferences it.
        /// </summary>
        protected override void DisableElement()
        {
            if (buildingType != null) buildingType.IsValid = false;

            encapsulatedObject.PropertyChanged -= SceneryPropertyChanged;
            encapsulatedObject = null;
        }

        private void SceneryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a SettlementType change matters; the old wrapper is marked invalid before a new
            // one is built for the new type.
            if (e.PropertyName.Equals(nameof(ESPredefinedSettlement.SettlementType)))
            {
                if (buildingType != null) buildingType.IsValid = false;

                if (encapsulatedObject.SettlementType == ESSettlementTypes.Metro)
                {
                    buildingType = new CityMetroSceneryAutomation(encapsulatedObject);
                }
                else if (encapsulatedObject.SettlementType == ESSettlementTypes.Urban)
                {
                    buildingType = new CityUrbanSceneryAutomation(encapsulatedObject);
                }
                else if (encapsulatedObject.SettlementType == ESSettlementTypes.Rural)
                {
                    buildingType = new CityRuralSceneryAutomation(encapsulatedObject);
                }
            }
        }

        /// <summary>
        /// Parses the name case-insensitively into BuildingTypesInternal, so "urban" and "Urban"
        /// both match, and writes SettlementType only when it differs from the current value.
        /// Asking for the type already set returns the existing wrapper unchanged. Otherwise the
        /// returned wrapper is the one SceneryPropertyChanged builds when the scenery reports the
        /// change. An unparsable name, or a parsed value other than metro, urban or rural, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private object ActivateString(string type)
        {
            if (Enum.TryParse<BuildingTypesInternal>(type, true, out var requestedType))
            {
                if (requestedType == BuildingTypesInternal.Metro)
                {
                    if (encapsulatedObject.SettlementType != ESSettlementTypes.Metro)
                    {
                        encapsulatedObject.SettlementType = ESSettlementTypes.Metro;
                    }
                }
                else if (requestedType == BuildingTypesInternal.Urban)
                {
                    if (encapsulatedObject.SettlementType != ESSettlementTypes.Urban)
                    {
                        encapsulatedObject.SettlementType = ESSettlementTypes.Urban;
                    }
                }
                else if (requestedType == BuildingTypesInternal.Rural)
                {
                    if (encapsulatedObject.SettlementType != ESSettlementTypes.Rural)
                    {
                        encapsulatedObject.SettlementType = ESSettlementTypes.Rural;
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
                
            
                return buildingType;
            }
            throw new ArgumentOutOfRangeException();
        }

        #region torneTec.ModelDesk.RoadGenerator.Automation.IMABuildingType implementation
        /// <summary>
        /// Activates an element of the selected type (building type)
        /// </summary>
        /// <param name="Type">Building type</param>
        /// <returns>Active element</returns>
        object IMABuildingType.Activate(object Type)
        {
            // Off the STA thread the same member is re-invoked there through the invoker, and its
            // result is passed back.
            if (m_STAInvoker.InvokeRequired)
            {
                STACallWrapper<object, object> staCall = new(((IMABuildingType)this).Activate);
                return m_STAInvoker.Call(staCall, Type);
            }

            // The AutomationFlag lives for the using block, covering the validity check and the
            // delegated call; an invalidated object throws a COMException.
            using (AutomationFlag flag = new(true))
            {
                if (IsValid)
                {
                    return ((IBuildingTypeInternal)this).Activate(Type);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Gets the active element. Read-only.
        /// </summary>
        object IMABuildingType.ActiveElement
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STACallWrapper<object> staCall = new(() => ((IMABuildingType)this).ActiveElement);
                    return m_STAInvoker.Call(staCall);
                }

                using (AutomationFlag flag = new(true))
                {
                    if (IsValid)
                    {
                        return ((IBuildingTypeInternal)this).ActiveElement;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// Activates an element of the selected type, given by name or by number.
        /// </summary>
        /// <param name="Type">Building type</param>
        /// <returns>Active element</returns>
        public object Activate(object Type)
        {
            // Accepts a name string or a boxed int; any other type, including other numeric types
            // such as short or double, throws ArgumentOutOfRangeException.
            if (Type is string t)
            {
                return ActivateString(t);
            }
            if (Type is int)
            {
                int val = (int)Type;
                // An int is turned into its enum member name and parsed back, e.g. the numeric
                // value of BuildingTypesInternal.Rural gives "Rural"; a value with no member gives
                // null and falls through to the exception.
                var name = Enum.GetName(typeof(BuildingTypesInternal), val);
                if (name is not null && !name.Equals(string.Empty))
                {
                    return ActivateString(name);
                }
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Gets the active element. Read-only.
        /// </summary>
        public object ActiveElement
        {
            get
            {
                // Returns the wrapper for the current type with no validity check of its own; it
                // is null if the constructor found no matching type.
                return buildingType;
            }
        }
        #endregion
    }
}
