/*
 * Exposes one ESSideWalk to COM automation clients as IMASidewalk, with alias support coming from
 * AliasElement. Each IMASidewalk member first defers to m_STAInvoker when InvokeRequired.
 * Otherwise it enters an AutomationFlag scope, checks IsValid and forwards to the public
 * ISidewalkInternal members, which read and write the wrapped sidewalk directly. The numeric
 * setters write first and then verify the stored value, throwing when it differs. The texture
 * members translate between the sidewalk's texture enumeration and the automation one.
 * DisableElement drops the wrapped sidewalk, after which the internal members have nothing to
 * read.
 */
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Sidewalk Automation
    /// Derived from a alias element
    /// </summary>
	[ComVisible(true)]
    [ComDefaultInterface(typeof(IMASidewalk))]
    [ClassInterface(ClassInterfaceType.None)]
    public class SidewalkAutomation : 
        AliasElement,
            IMASidewalk, ISidewalkInternal
    {
        /// <summary>
        /// The encapsulated sidewalk.
        /// </summary>
        private ESSideWalk encapsulatedObject;

        /// <summary>
        /// Automation object
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region IMSidewalk Members

        /// <summary>
        /// IMASidewalk.Distance
        /// </summary>
        double IMASidewalk.Distance
        {
            get
            {
                // When marshalling is required, the getter re-enters itself through m_STAInvoker
                // and returns whatever that call yields, so the guarded body below is skipped on
                // this path.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<double>(() =>
                        (this as IMASidewalk).Distance));
                }
                // The AutomationFlag is disposed on every way out of this block, including the
                // COMException thrown below.
                using (new AutomationFlag(true))
                {
                    // Only a valid element is read; an invalid one reports a COMException to the
                    // automation client instead of touching the wrapped sidewalk.
                    if (IsValid)
                    {
                        // Goes through the public Distance property, so an automation read returns
                        // the sidewalk's GapWidth unchanged.
                        return (this as ISidewalkInternal).Distance;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // Same marshalling pattern as the getter, with the value passed alongside the
                // wrapper; the early return keeps the write from also running on this path.
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call(
                        new STAInvoker.STACallWrapperVoid<double>(v =>
                        (this as IMASidewalk).Distance = v), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // The write goes through the validating Distance setter, so an
                    // ArgumentOutOfRangeException raised there propagates to the caller from
                    // inside the flag scope.
                    if (IsValid)
                    {
                        (this as ISidewalkInternal).Distance = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASidewalk.Texture
        /// </summary>
        SidewalkTextureTypeInternal IMASidewalk.Texture
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<SidewalkTextureTypeInternal>(() =>
                        (this as IMASidewalk).Texture));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Returns the mapped texture, which is None both for Undefined and for any
                        // value the mapping does not list.
                        return (this as ISidewalkInternal).Texture;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call(
                        new STAInvoker.STACallWrapperVoid<
                          SidewalkTextureTypeInternal>(
                            v => (this as IMASidewalk).Texture = v), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // An enum value outside the six known members raises
                    // ArgumentOutOfRangeException from the internal setter.
                    if (IsValid)
                    {
                        (this as ISidewalkInternal).Texture = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASidewalk.Width
        /// </summary>
        double IMASidewalk.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(
                        new STAInvoker.STACallWrapper<double>(() =>
                        (this as IMASidewalk).Width));
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (this as ISidewalkInternal).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call(
                        new STAInvoker.STACallWrapperVoid<double>(v =>
                        (this as IMASidewalk).Width = v), value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        (this as ISidewalkInternal).Width = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// IMASidewalk.AddAlias
        /// </summary>
        bool IMASidewalk.AddAlias(string PropertyName)
        {
            // Marshalled like the properties, with PropertyName passed as the wrapper argument.
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(
                    new STAInvoker.STACallWrapper<bool, string>((
                    this as IMASidewalk).AddAlias), PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Alias handling is delegated to the IBaseAliasElementInternal implementation,
                    // and its boolean result is returned as is.
                    return (this as IBaseAliasElementInternal).AddAlias(PropertyName);
                }

                throw new COMException("Object is invalid.");
            }
        }
        #endregion

        #region Base Members

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="item">The encapsulating object.</param>
        public SidewalkAutomation(ESSideWalk item) : base(item)
        {
            // Rejects a null sidewalk, so encapsulatedObject is non-null from construction until
            // DisableElement.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            this.encapsulatedObject = item;
        }

        /// <summary>
        /// DisableElement
        /// </summary>
        protected override void DisableElement()
        {
            // Releases the sidewalk before the base class disables the element; the public
            // ISidewalkInternal members below dereference this field without a check.
            this.encapsulatedObject = null;
            base.DisableElement();
        }
        #endregion

        /// <summary>
        /// ISidewalkInternal.Distance
        /// </summary>
        [DataPropertyName("GapWidth")]
        public double Distance
        {
            // Distance is stored on the sidewalk as GapWidth.
            get { return this.encapsulatedObject.GapWidth; }

            set
            {
                // The value is written before it is checked, so a value that is rejected below has
                // already been passed to the sidewalk.
                encapsulatedObject.GapWidth = value;

                // Reads back what the sidewalk kept. For example, if 3.0 is stored after 5.0 is
                // set, the 2.0 difference exceeds any smaller MinimalDoubleValue and the setter
                // throws; differences within that tolerance pass silently.
                if (Math.Abs(encapsulatedObject.GapWidth - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Distance out of range.");
                }
            }
        }

        /// <summary>
        /// ISidewalkInternal.Width
        /// </summary>
        [DataPropertyName("Width")]
        public double Width
        {
            // Width is read and written through the ESMandatoryItem cast of the sidewalk.
            get { return ((ESMandatoryItem)this.encapsulatedObject).Width; }

            set
            {
                ((ESMandatoryItem)this.encapsulatedObject).Width = value;
                
                // Same write-then-verify rule as Distance, comparing the stored width with the
                // requested one.
                if (Math.Abs(((ESMandatoryItem)encapsulatedObject).Width - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Width out of range.");
                }
            }
        }

        /// <summary>
        /// ISidewalkInternal.Texture
        /// </summary>
        [DataPropertyName("SidewalkTexture")]
        public SidewalkTextureTypeInternal Texture
        {
            get
            {
                // Maps the sidewalk texture to the automation enum: Brick becomes Bricks, Gravel
                // becomes Gavel and Undefined becomes None, while the other names match.
                if (this.encapsulatedObject.SidewalkTexture == ESSideWalkTextureTypes.Asphalt)
                {
                    return SidewalkTextureTypeInternal.Asphalt;
                }
                else if (this.encapsulatedObject.SidewalkTexture == ESSideWalkTextureTypes.Beton)
                {
                    return SidewalkTextureTypeInternal.Beton;
                }
                else if (this.encapsulatedObject.SidewalkTexture == ESSideWalkTextureTypes.Brick)
                {
                    return SidewalkTextureTypeInternal.Bricks;
                }        
                else if (this.encapsulatedObject.SidewalkTexture == ESSideWalkTextureTypes.Cobblestones)
                {
                    return SidewalkTextureTypeInternal.Cobblestones;
                }
                else if (this.encapsulatedObject.SidewalkTexture == ESSideWalkTextureTypes.Gravel)
                {
                    return SidewalkTextureTypeInternal.Gavel;
                }
                else if (this.encapsulatedObject.SidewalkTexture == ESSideWalkTextureTypes.Undefined)
                {
                    return SidewalkTextureTypeInternal.None;
                }               
                // Any texture not listed above also reads as None, so None does not identify
                // Undefined alone.
                return SidewalkTextureTypeInternal.None;
            }

            set
            {
                // Inverse of the getter's mapping; None is stored as Undefined, which reads back
                // as None.
                if (value == SidewalkTextureTypeInternal.Asphalt)
                {
                    this.encapsulatedObject.SidewalkTexture = ESSideWalkTextureTypes.Asphalt;
                }
                else if (value == SidewalkTextureTypeInternal.Beton)
                {
                    this.encapsulatedObject.SidewalkTexture = ESSideWalkTextureTypes.Beton;
                }
                else if (value == SidewalkTextureTypeInternal.Bricks)
                {
                    this.encapsulatedObject.SidewalkTexture = ESSideWalkTextureTypes.Brick;
                }
                else if (value == SidewalkTextureTypeInternal.Cobblestones)
                {
                    this.encapsulatedObject.SidewalkTexture = ESSideWalkTextureTypes.Cobblestones;
                }
                else if (value == SidewalkTextureTypeInternal.Gavel)
                {
                    this.encapsulatedObject.SidewalkTexture = ESSideWalkTextureTypes.Gravel;
                }
                else if (value == SidewalkTextureTypeInternal.None)
                {
                    this.encapsulatedObject.SidewalkTexture = ESSideWalkTextureTypes.Undefined;
                }
                else
                {
                    // Any value outside the six members, such as an integer a client casts to the
                    // enum, is rejected without changing the sidewalk.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
