/*
 * Exposes the embankment width and side selection of a predefined scenery section to scripts, on
 * top of the shared scenery wrapper. Both properties work on the section held by the base class.
 * The embankment accessors cast that section to ESPredefined, so they need it to be of that type.
 * Width writes are checked by reading the value back, and alias requests for the embankment width
 * are sent to the embankment sub-object.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;


namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	using Data = torneTec.ScenarioManagement.ScenarioAccess.Data;
	/// <summary>
	/// Manages access to elements of the class ASAM::Predefined.
	/// </summary>
	[ComVisible(false)]
	public abstract class PredefinedSceneryBase : SceneryBase, IPredefinedSceneryInternal
	{
        protected PredefinedSceneryBase(Data.Road.EnvironmentSection scenery) : base(scenery)
		{
		}

        [DataPropertyName("Width")]
        public double EmbankmentWidth
        {
            get
            {
                return (EncapsulatedObject as Data.Road.ESPredefined).Embankment.Width;
            }
            // The value is written first and then read back. If the data object keeps something
            // that differs by more than the general minimal double value, for example 5.0
            // requested but 3.0 stored, the setter throws, and the stored value stays as the data
            // object left it.
            set
            {
                (EncapsulatedObject as Data.Road.ESPredefined).Embankment.Width = value;
                if (Math.Abs((EncapsulatedObject as Data.Road.ESPredefined).Embankment.Width - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("SideSelection")]
        public ScenerySideSelectionTypesInternal SideSelection
        {
            get
            {
                // Any data value other than Center or Left is reported as Right.
                switch (EncapsulatedObject.SideSelection)
                {

                    case Data.Road.Interfaces.ESSideSelectionTypes.Center:
                        {
                            return ScenerySideSelectionTypesInternal.Center;
                        }

                    case Data.Road.Interfaces.ESSideSelectionTypes.Left:
                        {
                            return ScenerySideSelectionTypesInternal.Left;
                        }

                    default:
                        {
                            return ScenerySideSelectionTypesInternal.Right;
                        }
                }
            }

            set
            {
                // Unlike the getter, the setter maps only the three named values; anything else
                // throws and leaves the section unchanged.
                if (value == ScenerySideSelectionTypesInternal.Center)
                {
                    EncapsulatedObject.SideSelection = Data.Road.Interfaces.ESSideSelectionTypes.Center;
                }
                else if (value == ScenerySideSelectionTypesInternal.Left)
                {
                    EncapsulatedObject.SideSelection = Data.Road.Interfaces.ESSideSelectionTypes.Left;
                }
                else if (value == ScenerySideSelectionTypesInternal.Right)
                {
                    EncapsulatedObject.SideSelection = Data.Road.Interfaces.ESSideSelectionTypes.Right;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public override bool AddAlias(string PropertyName)
        {
            // The embankment width lives on the Embankment sub-object, so its alias is bound
            // there. Every other name, compared case-sensitively, goes to the base scenery
            // handling.
            if (PropertyName.Equals("EmbankmentWidth"))
            {
                return AddAlias(PropertyName, (EncapsulatedObject as Data.Road.ESPredefined).Embankment);
            }
            else
            {
                return base.AddAlias(PropertyName);
            }
        }
    }
}
