/*
 * Exposes a texture map to scripting automation. It wraps a TextureMap<T> handed to the base
 * class, reads it back through the TextureMap property, and translates orientation and texture
 * between the automation enums and the scenario data enums. The Length and Width setters write to
 * the map first, read the value back, and throw when the stored value differs from the requested
 * one by more than the general minimal double setting. Type is reachable only through the
 * ITextureMapInternal interface and reports a region map. AddAlias sends the Texture property name
 * to the wrapped map and passes other names to the base class.
 */
using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.RoadGenerator.Automation;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ModelDesk.Shared.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines the shared functionality for all the FrictionBased TextureMap Access implementations.
    /// </summary>
    /// <typeparam name="T">An object implementing the IMapPoint and IMapColorElement interface.</typeparam>
    [ComVisible(false)]
    public abstract class TextureMapAutomation<T> : BaseMapAutomation<T>, ITextureMapInternal where T : MapPoint, new()
    {
        /// <summary>
        /// Constructor of TextureMapAccess to encapsulate the specified map.
        /// </summary>
        /// <param name="map">A TextureMap object to encapsulate.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The specified map is <b>NULL<b>.
        /// </exception>
        public TextureMapAutomation(TextureMap<T> map)
            : base(map)
        { }

        /// <summary>
        /// Gets the access element of the encapsulated TextureMap.
        /// </summary>
        protected TextureMap<T> TextureMap
        {
            // The as-cast yields null when the encapsulated object is not a TextureMap<T>, and the
            // members below then fail when they dereference it. The constructor passes a
            // TextureMap<T> to the base.
            get { return EncapsulatedObject as TextureMap<T>; }
        }

        #region ITextureMapInternal Members

        /// <summary>
        /// Gets or sets the length of the flaw map.
        /// </summary>
        [DataPropertyNameAttribute()]
        public double Length
        {
            get { return TextureMap.Length; }
            set
            {
                // The value is written first and then read back, so the check below compares what
                // the map kept with what was asked for. When the exception is thrown, the map has
                // already received the assignment.
                TextureMap.Length = value;
                // Example: if 5.0 is requested and the map stores 5.0, the difference is 0 and
                // nothing is thrown. If the map kept another value, a gap larger than the minimal
                // double setting raises ArgumentOutOfRangeException.
                if (Math.Abs(TextureMap.Length - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The orientation of the texture patch.
        /// </summary>
        [DataPropertyNameAttribute()]
        public TextureMapOrientationTypesInternal Orientation
        {
            get
            {
                // Each data orientation maps to the automation member of the same name. Any other
                // stored value throws instead of being passed through as a raw number.
                switch (TextureMap.Orientation)
                {
                    case TextureMapOrientationTypes.AlignedWithRoad:
                        return TextureMapOrientationTypesInternal.AlignedWithRoad;
                    case TextureMapOrientationTypes.NotAlignedWithRoad:
                        return TextureMapOrientationTypesInternal.NotAlignedWithRoad;
                    case TextureMapOrientationTypes.Free:
                        return TextureMapOrientationTypesInternal.Free;
                    case TextureMapOrientationTypes.Orthogonal:
                        return TextureMapOrientationTypesInternal.Orthogonal;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                // This is the reverse of the getter, so a value written and then read back is
                // unchanged. An integer cast to the enum that has no case reaches the default
                // branch and throws before the map is touched.
                switch (value)
                {
                    case TextureMapOrientationTypesInternal.AlignedWithRoad:
                        TextureMap.Orientation = TextureMapOrientationTypes.AlignedWithRoad;
                        break;
                    case TextureMapOrientationTypesInternal.NotAlignedWithRoad:
                        TextureMap.Orientation = TextureMapOrientationTypes.NotAlignedWithRoad;
                        break;
                    case TextureMapOrientationTypesInternal.Free:
                        TextureMap.Orientation = TextureMapOrientationTypes.Free;
                        break;
                    case TextureMapOrientationTypesInternal.Orthogonal:
                        TextureMap.Orientation = TextureMapOrientationTypes.Orthogonal;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the texture of the texture patch.
        /// </summary>
        [DataPropertyNameAttribute()]
        public TextureTypeInternal Texture
        {
            get
            {
                // The translation is written out by hand because the data names use underscores
                // and the automation names do not, for example Condition_1_1_LightWetness becomes
                // Condition11LightWetness. A data value without a case makes the getter throw.
                switch (TextureMap.Texture)
                {
                    case TextureType.Condition_1_DeepWetness:
                        return TextureTypeInternal.Condition1DeepWetness;
                    case TextureType.Condition_2_Slush:
                        return TextureTypeInternal.Condition2Slush;
                    case TextureType.Condition_1_1_LightWetness:
                        return TextureTypeInternal.Condition11LightWetness;
                    case TextureType.Condition_1_2_DeepPuddle:
                        return TextureTypeInternal.Condition12DeepPuddle;
                    case TextureType.DryIce1:
                        return TextureTypeInternal.DryIce1;
                    case TextureType.Skid_resistant_riprap:
                        return TextureTypeInternal.SkidResistantRiprap;
                    case TextureType.Road:
                        return TextureTypeInternal.Road;
                    case TextureType.DryConcrete:
                        return TextureTypeInternal.DryConcrete;
                    case TextureType.DryConcreteRough:
                        return TextureTypeInternal.DryConcreteRough;
                    case TextureType.DryConcreteSmooth:
                        return TextureTypeInternal.DryConcreteSmooth;
                    case TextureType.Dry:
                        return TextureTypeInternal.Dry;
                    case TextureType.Gravel_Gravelstones:
                        return TextureTypeInternal.GravelGravelstones;
                    case TextureType.Wet:
                        return TextureTypeInternal.Wet;
                    case TextureType.Dry_Ablation:
                        return TextureTypeInternal.DryAblation;
                    case TextureType.Condition_2_Snow:
                        return TextureTypeInternal.Condition2Snow;
                    // Dry_Concrete is the one entry not matched by name: it maps to
                    // DryConcreteSlippery. The separate DryConcrete value maps to DryConcrete.
                    case TextureType.Dry_Concrete:
                        return TextureTypeInternal.DryConcreteSlippery;
                    case TextureType.Dry_Stone:
                        return TextureTypeInternal.DryStone;
                    case TextureType.Dry_Tile:
                        return TextureTypeInternal.DryTile;
                    case TextureType.Dry_Stonestile:
                        return TextureTypeInternal.DryStonestile;
                    case TextureType.Dry_Stone_parkinglot:
                        return TextureTypeInternal.DryStoneParkinglot;
                    case TextureType.Dry_Concrete_parkinglot:
                        return TextureTypeInternal.DryConcreteParkinglot;
                    case TextureType.Dry_Mount:
                        return TextureTypeInternal.DryMount;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (value)
                {
                    case TextureTypeInternal.Condition1DeepWetness:
                        TextureMap.Texture = TextureType.Condition_1_DeepWetness;
                        break;
                    case TextureTypeInternal.Condition2Slush:
                        TextureMap.Texture = TextureType.Condition_2_Slush;
                        break;
                    case TextureTypeInternal.Condition11LightWetness:
                        TextureMap.Texture = TextureType.Condition_1_1_LightWetness;
                        break;
                    case TextureTypeInternal.Condition12DeepPuddle:
                        TextureMap.Texture = TextureType.Condition_1_2_DeepPuddle;
                        break;
                    case TextureTypeInternal.DryIce1:
                        TextureMap.Texture = TextureType.DryIce1;
                        break;
                    case TextureTypeInternal.SkidResistantRiprap:
                        TextureMap.Texture = TextureType.Skid_resistant_riprap;
                        break;
                    case TextureTypeInternal.Road:
                        TextureMap.Texture = TextureType.Road;
                        break;
                    case TextureTypeInternal.DryConcrete:
                        TextureMap.Texture = TextureType.DryConcrete;
                        break;
                    case TextureTypeInternal.DryConcreteRough:
                        TextureMap.Texture = TextureType.DryConcreteRough;
                        break;
                    case TextureTypeInternal.DryConcreteSmooth:
                        TextureMap.Texture = TextureType.DryConcreteSmooth;
                        break;
                    case TextureTypeInternal.Dry:
                        TextureMap.Texture = TextureType.Dry;
                        break;
                    case TextureTypeInternal.GravelGravelstones:
                        TextureMap.Texture = TextureType.Gravel_Gravelstones;
                        break;
                    case TextureTypeInternal.Wet:
                        TextureMap.Texture = TextureType.Wet;
                        break;
                    case TextureTypeInternal.DryAblation:
                        TextureMap.Texture = TextureType.Dry_Ablation;
                        break;
                    case TextureTypeInternal.Condition2Snow:
                        TextureMap.Texture = TextureType.Condition_2_Snow;
                        break;
                    // This mirrors the getter's special case: DryConcreteSlippery is stored as
                    // Dry_Concrete, not as DryConcrete, so the two values stay distinct in both
                    // directions.
                    case TextureTypeInternal.DryConcreteSlippery:
                        TextureMap.Texture = TextureType.Dry_Concrete;
                        break;
                    case TextureTypeInternal.DryStone:
                        TextureMap.Texture = TextureType.Dry_Stone;
                        break;
                    case TextureTypeInternal.DryTile:
                        TextureMap.Texture = TextureType.Dry_Tile;
                        break;
                    case TextureTypeInternal.DryStonestile:
                        TextureMap.Texture = TextureType.Dry_Stonestile;
                        break;
                    case TextureTypeInternal.DryStoneParkinglot:
                        TextureMap.Texture = TextureType.Dry_Stone_parkinglot;
                        break;
                    case TextureTypeInternal.DryConcreteParkinglot:
                        TextureMap.Texture = TextureType.Dry_Concrete_parkinglot;
                        break;
                    case TextureTypeInternal.DryMount:
                        TextureMap.Texture = TextureType.Dry_Mount;
                        break;
                    // An undefined value throws before any assignment, so the map's texture stays
                    // as it was.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Explicit interface implementation: Type is visible only through an ITextureMapInternal
        /// reference and returns RegionMap whatever the map holds.
        /// </summary>
        TextureBasedSurfaceTypesInternal ITextureMapInternal.Type
        {
            get { return TextureBasedSurfaceTypesInternal.RegionMap; }
        }

        /// <summary>
        /// Gets or sets the width of the flaw map.
        /// </summary>
        [DataPropertyNameAttribute()]
        public double Width
        {
            get { return TextureMap.Width; }
            set
            {
                // Width uses the same write-then-verify order as Length: the map is assigned, the
                // stored width is read back, and a difference beyond the minimal double setting
                // throws after the assignment has happened.
                TextureMap.Width = value;
                if (Math.Abs(TextureMap.Width - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        /// <summary>
        /// Overrides alias registration so that the Texture name is bound together with the wrapped
        /// texture map. Every other property name goes to the base implementation.
        /// </summary>
        public override bool AddAlias(string PropertyName)
        {
            // The comparison is ordinal and case-sensitive, so "texture" in lower case falls
            // through to the base. A null name throws NullReferenceException on this call.
            if (PropertyName.Equals(nameof(Texture)))
            {
                // The two-argument overload receives the property name and the wrapped texture
                // map.
                return AddAlias(PropertyName, TextureMap);
            }

            // Names other than Texture, including Length, Width and Orientation, are passed to the
            // base implementation unchanged.
            return base.AddAlias(PropertyName);
        }
    }
}
