/*
 * Exposes a road line connector to COM automation through one held line automation object (solid,
 * dashed or bicolor) that matches the connector's current line type. Each explicit interface
 * member first re-runs itself on the STA thread through STAInvoker when needed. It then checks
 * IsValid inside an AutomationFlag scope and delegates to the public member of the same name.
 * Activate changes the connector's line type and swaps in a new automation, marking the previous
 * one invalid. A "Line" property change on the connector triggers the same rebuild, and
 * DisableElement invalidates the held automation and detaches from the connector.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    #region Namespace directives
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    #endregion

    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAActiveLine))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActiveLineAutomation : ValidElement, IMAActiveLine, IActiveLineInternal
    {
        #region Private Fields
        /// <summary>
        /// Each explicit interface member asks this invoker whether the caller is off the STA
        /// thread, and if so re-runs the same member there.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Automation for the connector's current line; it is replaced whenever the line type
        /// changes, and the old instance is marked invalid first. It stays unassigned if the line
        /// type matches none of the three branches.
        /// </summary>
        private SolidLineBase lineAutomation;
        #endregion

        object IMAActiveLine.ActiveElement
        {
            get
            {
                // Off the STA thread, the getter is re-entered through the invoker, and that inner
                // call takes the branch below.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(new STAInvoker.STACallWrapper<object>(() => ((IMAActiveLine)this).ActiveElement));
                }

                // The validity check and the delegation run inside an AutomationFlag scope, which
                // is disposed on both return and throw.
                using (new AutomationFlag(true))
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    // Yields the same object as the public ActiveElement property, which is the
                    // current line automation.
                    return ((IActiveLineInternal)this).ActiveElement;
                }
            }
        }

        /// <summary>
        /// Method to switch the line types.
        /// </summary>
        /// <param name="Type">The line type ex: Solid, dash, bicolor.</param>
        /// <returns>The switched line automation.</returns>
        object IMAActiveLine.Activate(LineTypesInternal Type)
        {
            // Same marshaling as ActiveElement, with Type passed through to the re-entered call.
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(
                    new STAInvoker.STACallWrapper<object, LineTypesInternal>(((IMAActiveLine)this).Activate), Type);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid == false)
                {
                    throw new COMException("Object is invalid.");
                }

                // The public Activate may replace lineAutomation, so the returned object can
                // differ from the one held before the call.
                return ((IActiveLineInternal)this).Activate(Type);
            }
        }

        #region Constructor of ActiveLineAutomation

        /// <summary>
        /// Rejects a null connector and subscribes to its PropertyChanged event; the cast requires
        /// the connector to implement INotifyPropertyChanged. It then picks the initial automation
        /// from the line's current type.
        /// </summary>
        public ActiveLineAutomation(ILineConnector lineConnector)
        {
            if (lineConnector is null)
            {
                throw new ArgumentNullException(nameof(lineConnector));
            }

            this.EncapsulatedObject = lineConnector;

            ((INotifyPropertyChanged)this.EncapsulatedObject).PropertyChanged += LineConnector_PropertyChanged;

            if (lineConnector.Line.Type == SingleLineTypes.Solid)
            {
                this.lineAutomation = new SolidLineAutomation(lineConnector.Line, this.EncapsulatedObject);
            }
            else if (lineConnector.Line.Type == SingleLineTypes.Dashed)
            {
                // The line is passed with 'as', so a line that reports Dashed but does not
                // implement IDashLine arrives as null.
                this.lineAutomation = new DashLineAutomation(lineConnector.Line as IDashLine, this.EncapsulatedObject);
            }
            else if (lineConnector.Line.Type == SingleLineTypes.Bicolor)
            {
                this.lineAutomation = new BicolorLineAutomation(lineConnector.Line as IBicolorLine, this.EncapsulatedObject);
            }
        }
        #endregion

        /// <summary>
        /// Set to null by DisableElement after the event handler has been removed.
        /// </summary>
        public ILineConnector EncapsulatedObject { get; private set; }

        /// <summary>
        /// Disables the element and sets the object null.
        /// </summary>
        protected override void DisableElement()
        {
            // The held automation is invalidated before the connector reference is dropped.
            // Unsubscribing keeps later connector changes from rebuilding an automation for a
            // disabled element.
            this.lineAutomation.IsValid = false;

            // unsubscribe from event
            ((INotifyPropertyChanged)this.EncapsulatedObject).PropertyChanged -= LineConnector_PropertyChanged;
            this.EncapsulatedObject = null;
        }

        /// <summary>
        /// Event fires after a property changed event occurred.
        /// </summary>
        /// <param name="sender">The sender/publisher.</param>
        /// <param name="e">The arguments of the event.</param>
        private void LineConnector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the "Line" property rebuilds the automation, and other property
            // names are ignored. The old automation is invalidated first, and a new one is chosen
            // from the connector's new line type.
            if (e.PropertyName.Equals("Line"))
            {
                this.lineAutomation.IsValid = false;
                if (this.EncapsulatedObject.Line.Type == SingleLineTypes.Solid)
                {
                    this.lineAutomation = new SolidLineAutomation(this.EncapsulatedObject.Line, this.EncapsulatedObject);
                }
                else if (this.EncapsulatedObject.Line.Type == SingleLineTypes.Dashed)
                {
                    this.lineAutomation = new DashLineAutomation(this.EncapsulatedObject.Line as IDashLine, this.EncapsulatedObject);
                }
                else if (this.EncapsulatedObject.Line.Type == SingleLineTypes.Bicolor)
                {
                    this.lineAutomation = new BicolorLineAutomation(this.EncapsulatedObject.Line as IBicolorLine, this.EncapsulatedObject);
                }
            }
        }

        /// <summary>
        /// See interface documentation.
        /// This method can return bicolor/solid/dashed line automation.
        /// </summary>
        public object Activate(LineTypesInternal Type)
        {
            // For example, Activate(Dash) on a Solid line invalidates the solid automation,
            // changes the connector to Dashed, and stores and returns a new DashLineAutomation. If
            // the line already has the requested type, the existing automation is returned
            // unchanged and stays valid.
            if (Type == LineTypesInternal.Solid)
            {
                if (this.EncapsulatedObject.Line.Type != SingleLineTypes.Solid)
                {
                    this.lineAutomation.IsValid = false;
                    // The type is changed before the new automation is built so that it wraps the
                    // connector's replaced Line object.
                    this.EncapsulatedObject.ChangeLineType(SingleLineTypes.Solid);
                    this.lineAutomation = new SolidLineAutomation(this.EncapsulatedObject.Line, this.EncapsulatedObject);
                }
            }
            else if (Type == LineTypesInternal.Dash)
            {
                if (this.EncapsulatedObject.Line.Type != SingleLineTypes.Dashed)
                {
                    this.lineAutomation.IsValid = false;
                    this.EncapsulatedObject.ChangeLineType(SingleLineTypes.Dashed);
                    this.lineAutomation = new DashLineAutomation(this.EncapsulatedObject.Line as IDashLine, this.EncapsulatedObject);
                }
            }
            else if (Type == LineTypesInternal.Bicolor)
            {
                if (this.EncapsulatedObject.Line.Type != SingleLineTypes.Bicolor)
                {
                    this.lineAutomation.IsValid = false;
                    this.EncapsulatedObject.ChangeLineType(SingleLineTypes.Bicolor);
                    this.lineAutomation = new BicolorLineAutomation(this.EncapsulatedObject.Line as IBicolorLine, this.EncapsulatedObject);
                }
            }
            else
            {
                // Any other enum value is rejected before anything is changed.
                throw new ArgumentOutOfRangeException();
            }

            return this.lineAutomation;
        }

        /// <summary>
        /// Unlike the explicit interface getter, this accessor skips both the validity check and
        /// the STA marshaling.
        /// </summary>
        public object ActiveElement
        {
            get
            {
                return this.lineAutomation;
            }
        }
    }
}
