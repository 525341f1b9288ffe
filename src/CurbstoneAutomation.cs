using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.Common.Automation;
using System;
using System.Runtime.InteropServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Enables you to manage curbstones.
    /// </summary>
    /// <remarks>
    /// A curbstone with the length specified in the <see cref="AliasElement.Length">Length</see> property of a road junction
    /// is inserted along the left-hand and right-hand edges of the road when the road network is created.
    /// </remarks>
    /// <seealso cref="RoadJunctionAutomation.CurbstoneLeft" />
    /// <seealso cref="RoadJunctionAutomation.CurbstoneRight" />
    [ComVisible(true), ComDefaultInterface(typeof(IMACurbstone))]
    [ClassInterface(ClassInterfaceType.None)]
    public class CurbstoneAutomation : AliasElement, IMACurbstone, ICurbstoneInternal
    {
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region Automation API

        /// <summary>
        /// Gets or sets the height of the curbstone.
        /// </summary>
        /// <remarks>
        /// The height of a curbstone is specified in the <see cref="RoadJunctionAutomation.CurbstoneHeight">Height</see>
        /// property of a road junction.
        /// </remarks>
        /// <seealso cref="RoadJunctionAutomation.CurbstoneWidth" />
        /// <seealso cref="AliasElement.Length" />
        /// <seealso cref="torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESCurbstone" />
        double IMACurbstone.Height
        {
            get
            {
                // Cross-thread calls are marshalled onto the invoker's thread and re-enter this
                // getter there.
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMACurbstone)this).Height);
                    return m_STAInvoker.Call(d);
                }
                // The flag is held only while the value is read and is released by the using block
                // on every path.
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ICurbstoneInternal)this).Height;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The value is passed through the invoker so the assignment happens once, on
                    // the owning thread, followed by an immediate return.
                    var d = new STAInvoker.STACallWrapperVoid<double>(setValue =>
                        { ((IMACurbstone)this).Height = setValue; });
                    m_STAInvoker.Call(d, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((ICurbstoneInternal)this).Height = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Gets or sets the width of the curbstone.
        /// </summary>
        /// <remarks>
        /// The width of a curbstone is specified in the <see cref="RoadJunctionAutomation.CurbstoneWidth">Width</see>
        /// property of a road junction.
        /// </remarks>
        /// <seealso cref="RoadJunctionAutomation.CurbstoneHeight" />
        /// <seealso cref="AliasElement.Length" />
        /// <seealso cref="torneTec.ScenarioManagement.ScenarioAccess.Data.Road.ESCurbstone" />
        double IMACurbstone.Width
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapper<double>(() => ((IMACurbstone)this).Width);
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((ICurbstoneInternal)this).Width;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = new STAInvoker.STACallWrapperVoid<double>(setValue =>
                        { ((IMACurbstone)this).Width = setValue; });
                    m_STAInvoker.Call(d, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((ICurbstoneInternal)this).Width = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// Tries to add a property of the connected <see cref="aliases.AliasObject"/> as an alias element
        /// (<see cref="Alias"/>) to the list of selected aliases (<see cref="aliases.ModelAliases.SelectedAliases"/>).
        /// </summary>
        /// <param name="PropertyName">the name of the alias to add.</param>
        /// <returns>
        /// <see langword="true"/> if the alias was successfully added, otherwise <see langword="false"/>.
        /// </returns>
        /// <seealso cref="torneTec.ModelDesk.Shared.Automation.IMABaseAliasElement.AddAlias(string)" />
        bool IMACurbstone.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var d = new STAInvoker.STACallWrapper<bool, string>(((IMACurbstone)this).AddAlias);
                return m_STAInvoker.Call(d, PropertyName);
            }
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion

        #region Constructors

        public CurbstoneAutomation(ESCurbstone item) : base(item)
        {
            // Rejecting null here keeps the encapsulated reference non-null for the lifetime of a
            // valid object.
            if (item is null)
                throw new ArgumentNullException("item");

            // A typed copy of the wrapped item is kept so the internal accessors need no cast from
            // the base class.
            this.encapsulatedObject = item;
        }

        /// <summary>
        /// Performs custom clean-up code when this object is invalidated.
        /// </summary>
        protected override void DisableElement()
        {
            // Dropping the reference means any later access through the internal properties fails;
            // the automation API blocks it earlier through the validity check.
            this.encapsulatedObject = null;

            base.DisableElement();
        }
        #endregion

        private ESCurbstone encapsulatedObject;

        [DataPropertyName("Height")]
        public double Height
        {
            get { return encapsulatedObject.Height; }
            set
            {
                // The road data checks the range itself and may keep another value; reading it
                // back shows whether the assignment was accepted.
                encapsulatedObject.Height = value;
                // A difference larger than the configured minimal double value counts as rejected.
                // For example, setting 5.0 when the data keeps 0.5 gives a difference of 4.5,
                // which leads to the exception.
                if (Math.Abs(encapsulatedObject.Height - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Height out of range.");
                }
            }
        }

        [DataPropertyName("Width")]
        public double Width
        {
            get { return ((ESMandatoryItem)encapsulatedObject).Width; }
            set
            {
                ((ESMandatoryItem)encapsulatedObject).Width = value;
                // Same read-back check as for the height: a stored width that differs from the
                // requested value by more than the minimal double value is treated as out of
                // range.
                if (Math.Abs(((ESMandatoryItem)encapsulatedObject).Width - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException("Width out of range.");
                }
            }
        }
    }
}
