/*
 * Wraps a solid line of a lane boundary for scripting, exposing its line type, offset and width.
 * It also keeps the line's connector, which receives the alias for the Type property. Offset and
 * width writes are checked by reading them back, and the line type is read-only here.
 */
using System;
using System.Runtime.InteropServices;
using Data = torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using DefaultValues = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using Interfaces = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Manages access to elements of the class ASAM::Lane::LaneBoundary::SolidLine.
    /// </summary>
    [ComVisible(false)]
    public abstract class SolidLineBase : AliasElement
    {
        /// <summary>
        /// Null after DisableElement, so every property then throws NullReferenceException.
        /// </summary>
        private Interfaces.ISolidLine encapsulatedObject;
        /// <summary>
        /// Stored without a null check and used only as the alias target for Type.
        /// </summary>
        private Interfaces.ILineConnector lineConnector;

        protected SolidLineBase(Interfaces.ISolidLine line, Interfaces.ILineConnector lineConnector) : base(line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            encapsulatedObject = line;
            this.lineConnector = lineConnector;
        }

        /// <summary>
        /// Only the line reference is cleared; the connector is kept.
        /// </summary>
        protected override void DisableElement()
        {
            encapsulatedObject = null;
            base.DisableElement();
        }

        public override bool AddAlias(string PropertyName)
        {
            // The Type alias is bound to the connector rather than to the line. Other names,
            // compared case-sensitively, go to the base handling.
            if (PropertyName.Equals("Type"))
            {
                return AddAlias(PropertyName, lineConnector);
            }
            else
            {
                return base.AddAlias(PropertyName);
            }
        }

        [DataPropertyName("LineType")]
        public LineTypesInternal Type
        {
            get
            {
                // Only solid, dashed, bicolor, Botts dots and broken lines are mapped; any other line
                // type throws.
                switch (encapsulatedObject.Type)
                {
                    case Interfaces.SingleLineTypes.Dashed:
                        {
                            return LineTypesInternal.Dash;
                        }

                    case Interfaces.SingleLineTypes.Bicolor:
                        {
                            return LineTypesInternal.Bicolor;
                        }

                    case Interfaces.SingleLineTypes.Botts_Dots:
                        {
                            return LineTypesInternal.Botts_Dots;
                        }

                    case Interfaces.SingleLineTypes.Broken:
                        {
                            return LineTypesInternal.Broken;
                        }

                    case Interfaces.SingleLineTypes.Solid:
                        {
                            return LineTypesInternal.Solid;
                        }

                    default:
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                }
            }
        }

        [DataPropertyName("Offset")]
        public double InitialOffset
        {
            get
            {
                return encapsulatedObject.Offset;
            }

            // Written first and then read back. If the stored offset differs from the request by
            // more than the general minimal double value, for example 0.5 requested but 0.2
            // stored, the setter throws and the line keeps the stored value.
            set
            {
                encapsulatedObject.Offset = value;
                if (Math.Abs(encapsulatedObject.Offset - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Width")]
        public double Width
        {
            get
            {
                return encapsulatedObject.Width;
            }

            // Follows the same write-then-verify rule as the offset, with the same tolerance.
            set
            {
                encapsulatedObject.Width = value;
                if (Math.Abs(encapsulatedObject.Width - value) > DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
