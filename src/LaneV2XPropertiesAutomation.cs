/*
 * Exposes one lane's V2X properties to COM automation by wrapping an underlying lane-properties
 * object and passing reads and writes through to it. Setters write the value, read it back and
 * throw ArgumentOutOfRangeException when the stored value differs. The add and remove methods
 * merge up to five API sharing types into one flag value of the underlying enum through
 * FlagEnumHelper before calling the wrapped object. The LaneSharing getter turns the stored flags
 * back into an array by matching enum names. The wrapped object is set in the constructor and
 * cleared when the element is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using MADFV2XLaneProperties = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IV2XLaneProperties;
using torneTec.Common.Automation;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;

using MADFV2XLaneSharingType = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneSharingType;
using MADFV2XLaneAttributeType = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.V2XLaneAttributeType;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation.Helper;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMALaneV2XProperties))]
    [ClassInterface(ClassInterfaceType.None)]
    public class LaneV2XPropertiesAutomation : AliasElement, IMALaneV2XProperties, ILaneV2XPropertiesInternal
    {
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Every member reads or writes through this reference, so it must stay non-null while the
        /// element is in use.
        /// </summary>
        private MADFV2XLaneProperties encapsulatedObject;

        public LaneV2XPropertiesAutomation(MADFV2XLaneProperties v2XLaneProperties)
            : base(v2XLaneProperties)
        {
            if (v2XLaneProperties == null)
            {
                throw new ArgumentNullException("v2XLaneProperties");
            }

            this.encapsulatedObject = v2XLaneProperties;
        }

        protected override void DisableElement()
        {
            // Drops the wrapped object before the base class disables the element, so this wrapper
            // no longer keeps it reachable.
            this.encapsulatedObject = null;

            base.DisableElement();
        }

        [DataPropertyName("Radius")]
        public double Radius
        {
            get
            {
                return this.encapsulatedObject.Radius;
            }
            set
            {
                // The wrapped object may store something other than the requested value, so the
                // stored value is read back after writing.
                this.encapsulatedObject.Radius = value;

                // Values count as equal within the shared minimal-double tolerance, so a tiny
                // rounding difference does not throw; writing 5.0 and reading back 5.0 passes.
                if (Math.Abs(value - this.encapsulatedObject.Radius) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("NumberOfGridPoints")]
        public int NumberOfGridPoints
        {
            get
            {
                return this.encapsulatedObject.NumberOfGridPoints;
            }
            set
            {
                this.encapsulatedObject.NumberOfGridPoints = value;
                // A read-back that differs from the written count means the wrapped object did not
                // accept it as given.
                if (this.encapsulatedObject.NumberOfGridPoints != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        public bool AddLaneSharingType(V2XLaneSharingType LaneSharingType1, V2XLaneSharingType LaneSharingType2 = 0, V2XLaneSharingType LaneSharingType3 =0, V2XLaneSharingType LaneSharingType4 =0, V2XLaneSharingType LaneSharingType5 =0)
        {
            // A zero first argument means no sharing type was given, so nothing is added and the
            // result is false; the later arguments default to zero when left out.
            if (LaneSharingType1.Equals((V2XLaneSharingType)0))
                return false;

            MADFV2XLaneSharingType laneSharingType;
            // Short-circuit evaluation means the add is attempted only when the helper managed to
            // combine the arguments.
            return FlagEnumHelper.CombineLaneSharingTypes(LaneSharingType1, LaneSharingType2, LaneSharingType3, LaneSharingType4, LaneSharingType5, out laneSharingType) && encapsulatedObject.AddLaneSharingType(laneSharingType);
        }

        public bool RemoveAllLaneSharingTypes()
        {
                // Clears every sharing flag in one assignment; the result is always true.
                encapsulatedObject.LaneSharing = MADFV2XLaneSharingType.NONE;
                return true;
        }

        public bool RemoveLaneSharingType(V2XLaneSharingType LaneSharingType1, V2XLaneSharingType LaneSharingType2 = 0, V2XLaneSharingType LaneSharingType3 = 0, V2XLaneSharingType LaneSharingType4 = 0, V2XLaneSharingType LaneSharingType5 = 0)
        {
            if (LaneSharingType1.Equals((V2XLaneSharingType)0))
                return false;
            MADFV2XLaneSharingType laneSharingType;
            // The same combining step as in AddLaneSharingType, so adding and removing one set of
            // types work on the same flag value.
            bool combination = FlagEnumHelper.CombineLaneSharingTypes(LaneSharingType1, LaneSharingType2, LaneSharingType3, LaneSharingType4, LaneSharingType5, out laneSharingType);
            if (!combination)
                return false;
            return this.encapsulatedObject.RemoveLaneSharingType(laneSharingType);
        }

        [DataPropertyName("LaneAttribute")]
        public V2XLaneAttributeType LaneAttribute
        {
            get
            {
                // The two attribute enums are converted by their integer value, which must be
                // defined in the target enum; otherwise the getter throws.
                int MADFValue = (int)this.encapsulatedObject.LaneAttribute;
                if (Enum.IsDefined(typeof(V2XLaneAttributeType), MADFValue))
                {
                    // now cast it to the API value
                    return (V2XLaneAttributeType)MADFValue;
                }
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                int APIValue = (int)value;
                // The check runs against the underlying enum, so an API value with no matching
                // underlying member is rejected before any write.
                if (Enum.IsDefined(typeof(MADFV2XLaneAttributeType), APIValue))
                {
                    // now cast it to the MADF value
                    this.encapsulatedObject.LaneAttribute = (MADFV2XLaneAttributeType)APIValue;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public V2XLaneSharingType[] LaneSharing
        {
            get
            {
                List<V2XLaneSharingType> laneSharings = new List<V2XLaneSharingType>();
                // Each underlying enum member whose bits overlap the stored flags is converted to
                // the API enum by name; members with no API name of the same spelling are skipped.
                foreach (MADFV2XLaneSharingType laneSharingValue in Enum.GetValues(typeof(MADFV2XLaneSharingType)))
                {
                    V2XLaneSharingType outEnum;
                    if ((this.encapsulatedObject.LaneSharing & laneSharingValue) != 0 && Enum.TryParse<V2XLaneSharingType>(laneSharingValue.ToString(), out outEnum))
                    {
                        laneSharings.Add(outEnum);
                    }
                }
                return laneSharings.ToArray();
            }
        }

        [DataPropertyName("SignalGroupID")]
        public int SignalGroupID
        {
            get
            {
                return encapsulatedObject.SignalGroupID;
            }
            set
            {
                encapsulatedObject.SignalGroupID = value;
                // Reads back through the property getter; a stored ID that differs from the one
                // written throws.
                if (SignalGroupID != value)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
