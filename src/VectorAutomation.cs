/*
 * Wraps a SplineVector for automation, exposing X, Y and Tangent and letting callers alias them.
 * Each explicit IMAVector member re-runs itself through m_STAInvoker when InvokeRequired is true.
 * Otherwise it holds an AutomationFlag and forwards to the public member through IVectorInternal
 * if the object is valid, or throws a COMException if not. The public setters write to the vector,
 * read the value back, and throw when the stored value differs by more than a tolerance. The
 * vector is also the container AliasElement uses for AddAlias.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAVector))]
    [ClassInterface(ClassInterfaceType.None)]
    public class VectorAutomation : AliasElement, IMAVector, IVectorInternal, Shared.Automation.Internal.IBaseAliasElementInternal
    {
        public VectorAutomation(SplineVector vector)
            : base(vector)
        {
            if (vector is null)
            {
                throw new ArgumentNullException(nameof(vector));
            }
            // Kept separately from the reference AliasElement holds, which is private to that
            // class.
            this.encapsulatedObject = vector;
        }

        public void ChangeObject(SplineVector vector)
        {
            // Only this class's reference changes. AliasElement keeps the vector given to the
            // constructor as its alias container, so AddAlias still targets that one.
            this.encapsulatedObject = vector;
        }

        protected override void DisableElement()
        {
            // Clears this reference first, then lets AliasElement clear its container.
            this.encapsulatedObject = null;
            base.DisableElement();
        }

        private readonly STAInvoker m_STAInvoker = new();

        double IMAVector.Tangent
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters this same explicit getter through m_STAInvoker.Call.
                    STAInvoker.STACallWrapper<double> mac = new(() => ((IMAVector)this).Tangent);
                    return m_STAInvoker.Call(mac);
                }
                else
                {
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        return ((IVectorInternal)this).Tangent;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Setters use STACallWrapperVoid, passing value as the argument to the
                    // re-entered setter.
                    STAInvoker.STACallWrapperVoid<double> mac = new(newValue => ((IMAVector)this).Tangent = newValue);
                    m_STAInvoker.Call(mac, value);
                    return;
                }
                else
                {
                    // The using declaration holds the flag until the setter returns or throws.
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        ((IVectorInternal)this).Tangent = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        /// <summary>
        /// The attribute maps an alias request for "Tangent" to the data property "Tangent".
        /// </summary>
        [DataPropertyName(nameof(Tangent))]
        public double Tangent
        {
            get
            {
                return this.encapsulatedObject.Tangent;
            }
            set
            {
                this.encapsulatedObject.Tangent = value;
                // The value is written first and then read back. If the vector keeps 4.0 after
                // being asked for 5.0, the difference of 1.0 is compared with MinimalDoubleValue;
                // if it is larger, the call throws and the stored value stays in place.
                if (Math.Abs(this.encapsulatedObject.Tangent - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        double IMAVector.X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> mac = new(() => ((IMAVector)this).X);
                    return m_STAInvoker.Call(mac);
                }
                else
                {
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        return ((IVectorInternal)this).X;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> mac = new(newValue => ((IMAVector)this).X = newValue);
                    m_STAInvoker.Call(mac, value);
                    return;
                }
                else
                {
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        ((IVectorInternal)this).X = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        [DataPropertyName(nameof(X))]
        public double X
        {
            get
            {
                return this.encapsulatedObject.X;
            }
            set
            {
                this.encapsulatedObject.X = value;
                // Same write-then-verify rule as Tangent: any throw happens after X has already
                // been written.
                if (Math.Abs(this.encapsulatedObject.X - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        double IMAVector.Y
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> mac = new(() => ((IMAVector)this).Y);
                    return m_STAInvoker.Call(mac);
                }
                else
                {
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        return ((IVectorInternal)this).Y;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> mac = new(newValue => ((IMAVector)this).Y = newValue);
                    m_STAInvoker.Call(mac, value);
                    return;
                }
                else
                {
                    using var automationFlag = new AutomationFlag(true);
                    if (IsValid)
                    {
                        ((IVectorInternal)this).Y = value;
                        return;
                    }
                    throw new COMException("Object is invalid.");
                }
            }
        }

        [DataPropertyName(nameof(Y))]
        public double Y
        {
            get
            {
                return this.encapsulatedObject.Y;
            }
            set
            {
                this.encapsulatedObject.Y = value;
                // Same write-then-verify rule; a rejected Y leaves whatever value the vector kept.
                if (Math.Abs(this.encapsulatedObject.Y - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        bool IMAVector.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> mac = new(((IMAVector)this).AddAlias);
                return m_STAInvoker.Call(mac, PropertyName);
            }
            else
            {
                using var automationFlag = new AutomationFlag(true);
                if (IsValid)
                {
                    // Names that MapProperty can resolve here include X, Y and Tangent, which
                    // carry DataPropertyName in this class.
                    return ((Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// The wrapped vector; replaced by ChangeObject and null after DisableElement.
        /// </summary>
        private SplineVector encapsulatedObject;
    }
}
