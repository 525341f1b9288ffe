/*
 * Exposes a road object's reference point to COM automation clients as
 * IMARoadReferencePointAdvanced, reading and writing its position and orientation directly on a
 * wrapped RoadObject. The public properties hold the data logic. Each setter first switches the
 * point between absolute coordinates (AbsoluteX/Y/Z, AngleX/Y/Z) and road-relative ones (D, S, Z,
 * RelativeAngleX/Y/Z), then writes the value, and for positions reads it back and throws if the
 * RoadObject kept something else. The explicit COM members wrap this in a marshalling layer: they
 * move the call onto the STA thread through m_STAInvoker when needed, open an AutomationFlag
 * scope, check IsValid, and then reach the data through the internal interfaces. DisableElement
 * drops the wrapped RoadObject.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.Shared.Automation.Internal;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM from generating a class interface, so COM clients see only
    /// the declared interfaces. ComDefaultInterface makes IMARoadReferencePointAdvanced the one
    /// they get by default.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMARoadReferencePointAdvanced))]
    [ComVisible(true)]
    public class RoadEnvironmentObjectReferencePointAutomation : AliasElement, IMARoadReferencePointAdvanced,
        IRoadReferencePointAdvancedInternal, IRoadReferencePointBasicInternal, IBaseAliasElementInternal,
        IReferencePointZBasedInternal, IReferencePointAbsoluteXBasedInternal, IReferencePointAbsoluteYBasedInternal,
        IReferencePointAbsoluteZBasedInternal, IReferencePointAngleXBasedInternal, IReferencePointAngleYBasedInternal,
        IReferencePointAngleZBasedInternal, IReferencePointRelativeAngleXBasedInternal,
        IReferencePointRelativeAngleYBasedInternal, IReferencePointRelativeAngleZBasedInternal

    {
        /// <summary>
        /// The RoadObject that every property reads and writes. The constructor sets it, and
        /// DisableElement clears it to null. The public properties dereference it without a null
        /// check, while the COM members check IsValid before reaching it.
        /// </summary>
        private RoadObject encapsulatedObject;
        /// <summary>
        /// DataPropertyName carries the name of the underlying data property. For D it matches the
        /// member name, whereas Z below is tagged RelativeZ and AbsoluteZ is tagged Z.
        /// </summary>
        [DataPropertyName("D")]
        public double D
        {
            get => this.encapsulatedObject.D;
            set
            {
                // Writing a road-relative coordinate switches the point to relative mode before
                // the value is stored. This happens even if the check below then throws, so a
                // rejected D still leaves EnableAbsoluteCoordinates false.
                this.EnableAbsoluteCoordinates = false;
                this.encapsulatedObject.D = value;
                // Reads the value back and compares it with what was asked for, allowing a
                // difference up to the global MinimalDoubleValue. For example, setting D = 3.5
                // when the RoadObject keeps 3.0 gives |3.0 - 3.5| = 0.5, which exceeds the
                // tolerance, so the setter throws. An identical read-back gives 0 and passes. A
                // NaN input makes the difference NaN, and NaN > tolerance is false, so NaN does
                // not throw here.
                if (Math.Abs((double)(this.encapsulatedObject.D - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    // The exception has no parameter name or message. By this point the value has
                    // already been written, so the RoadObject keeps whatever it stored.
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("S")]
        public double S
        {
            get => this.encapsulatedObject.S;
            set
            {
                // Same relative-mode switch as D, applied to S on the RoadObject.
                this.EnableAbsoluteCoordinates = false;
                this.encapsulatedObject.S = value;
                // Same read-back rule as D. For example, S = 120.0 read back as 120.0 passes, but
                // read back as 100.0 gives 20.0 and throws.
                if (Math.Abs((double)(this.encapsulatedObject.S - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("RelativeZ")]
        public double Z
        {
            // Z is the relative height: it reads and writes RelativeZ on the RoadObject, not its
            // Z, which AbsoluteZ uses.
            get => this.encapsulatedObject.RelativeZ;
            set
            {
                // Relative height also selects relative mode, the same as D and S.
                this.EnableAbsoluteCoordinates = false;
                this.encapsulatedObject.RelativeZ = value;
                // Read-back check on RelativeZ. For example, setting Z to 1.2 passes only if
                // RelativeZ reads back within MinimalDoubleValue of 1.2.
                if (Math.Abs((double)(this.encapsulatedObject.RelativeZ - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("EnableAbsoluteCoordinates")]
        public bool EnableAbsoluteCoordinates
        {
            // Passes the mode flag straight through to the RoadObject with no check. Every other
            // setter in this class assigns it before writing its own value, so after any such
            // write the flag matches the kind of coordinate written last.
            get => this.encapsulatedObject.EnableAbsoluteCoordinates
            ; set => this.encapsulatedObject.EnableAbsoluteCoordinates = value;
        }
        [DataPropertyName("X")]
        public double AbsoluteX
        {
            get => this.encapsulatedObject.X;
            set
            {
                // Absolute coordinates switch the point to absolute mode, the mirror of the
                // relative setters. The flag flips before the read-back, so a rejected X still
                // leaves the point in absolute mode.
                this.EnableAbsoluteCoordinates = true;
                this.encapsulatedObject.X = value;
                // Read-back tolerance check as for D, on the RoadObject's X. Equal values give 0
                // and pass; any difference above MinimalDoubleValue throws.
                if (Math.Abs((double)(this.encapsulatedObject.X - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("Y")]
        public double AbsoluteY
        {
            get => this.encapsulatedObject.Y;
            set
            {
                // Same absolute-mode switch as AbsoluteX, for Y.
                this.EnableAbsoluteCoordinates = true;
                this.encapsulatedObject.Y = value;
                // Same read-back rule: a Y that reads back differently by more than
                // MinimalDoubleValue throws after being written.
                if (Math.Abs((double)(this.encapsulatedObject.Y - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("Z")]
        public double AbsoluteZ
        {
            get => this.encapsulatedObject.Z;
            set
            {
                // AbsoluteZ writes the RoadObject's Z, the counterpart of the relative Z property
                // above, and turns absolute mode on.
                this.EnableAbsoluteCoordinates = true;
                this.encapsulatedObject.Z = value;
                // Read-back check on Z with the same tolerance as the other position setters.
                if (Math.Abs((double)(this.encapsulatedObject.Z - value)) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("AngleX")]
        public double AngleX
        {
            get => this.encapsulatedObject.AngleX;
            set
            {
                // Absolute angles also select absolute mode. Unlike the position setters, the
                // angle setters do not read the value back, so no exception follows whatever the
                // RoadObject stores.
                this.EnableAbsoluteCoordinates = true;
                this.encapsulatedObject.AngleX = value;
            }
        }
        [DataPropertyName("AngleY")]
        public double AngleY
        {
            get => this.encapsulatedObject.AngleY;
            set
            {
                // Same as AngleX: absolute mode first, then the value, with no read-back.
                this.EnableAbsoluteCoordinates = true;
                this.encapsulatedObject.AngleY = value;
            }
        }
        [DataPropertyName("AngleZ")]
        public double AngleZ
        {
            get => this.encapsulatedObject.AngleZ;
            set
            {
                // Same as AngleX, for the Z axis.
                this.EnableAbsoluteCoordinates = true;
                this.encapsulatedObject.AngleZ = value;
            }
        }
        [DataPropertyName("RelativeAngleX")]
        public double RelativeAngleX
        {
            get => this.encapsulatedObject.RelativeAngleX;
            set
            {
                // Relative angles select relative mode, matching D, S and Z. Like the absolute
                // angles, they skip the read-back comparison.
                this.EnableAbsoluteCoordinates = false;
                this.encapsulatedObject.RelativeAngleX = value;
            }
        }
        [DataPropertyName("RelativeAngleY")]
        public double RelativeAngleY
        {
            get => this.encapsulatedObject.RelativeAngleY;
            set
            {
                // Same as RelativeAngleX, for the Y axis.
                this.EnableAbsoluteCoordinates = false;
                this.encapsulatedObject.RelativeAngleY = value;
            }
        }
        [DataPropertyName("RelativeAngleZ")]
        public double RelativeAngleZ
        {
            get => this.encapsulatedObject.RelativeAngleZ;
            set
            {
                // Same as RelativeAngleX, for the Z axis.
                this.EnableAbsoluteCoordinates = false;
                this.encapsulatedObject.RelativeAngleZ = value;
            }
        }
        /// <summary>
        /// Per-instance helper used by every COM accessor below to decide whether a call must move
        /// to the STA thread. As a field initializer it runs before the base constructor, so it
        /// already exists when the constructor body starts.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The base constructor receives value before the null check below runs, so AliasElement is
        /// called with a null RoadObject before the ArgumentNullException is raised.
        /// </summary>
        public RoadEnvironmentObjectReferencePointAutomation(RoadObject value) : base(value)
        {
                if (value == null)
                {
                    // The exception names "RoadObject", the type, rather than the parameter name
                    // value.
                    throw new ArgumentNullException("RoadObject");
                }
                this.encapsulatedObject = value;
            }
        /// <summary>
        /// Drops the reference to the RoadObject before the base class finishes disabling, so this
        /// wrapper no longer holds it.
        /// </summary>
        protected override void DisableElement()
        {
            this.encapsulatedObject = null;
            base.DisableElement();
        }
        /// <summary>
        /// COM entry point for AbsoluteX. Every IMARoadReferencePointAdvanced member below follows
        /// the same steps, differing only in the internal interface and property it forwards to.
        /// </summary>
        double IMARoadReferencePointAdvanced.AbsoluteX
        {
            get
            {
                // When called off the STA thread, the getter packages itself as a delegate and has
                // m_STAInvoker run it. The delegate calls this same accessor again, so it relies
                // on InvokeRequired being false where the delegate runs, so that the direct path
                // below is taken instead of another hop.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).AbsoluteX;
                    };
                    // Returns the value obtained by the delegate; the code after this return is
                    // not reached on this path.
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                // The AutomationFlag scope spans both the validity check and the read. The using
                // block disposes it even when the COMException below is thrown.
                using (new AutomationFlag(true))
                {
                    // Only a valid element reaches the internal property; otherwise the COM client
                    // gets a COMException instead of a value.
                    if (IsValid)
                    {
                        // Reads through IReferencePointAbsoluteXBasedInternal rather than the COM
                        // interface, so this call does not loop back into this accessor.
                        ret = ((IReferencePointAbsoluteXBasedInternal)this).AbsoluteX;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        // Reaches the COM client as an error carrying this message.
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                // The setter moves threads the same way, but passes value in as the delegate
                // argument trans_value instead of capturing it.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).AbsoluteX = trans_value;
                    };
                    // The else branch below keeps the direct write from also running on the
                    // calling thread after the delegate has done it.
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    // Same scope and validity gate as the getter, wrapped around the write.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointAbsoluteXBasedInternal)this).AbsoluteX = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same thread, flag and validity handling as AbsoluteX, reading and writing through
        /// IReferencePointAbsoluteYBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.AbsoluteY
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        // The delegate re-enters the COM getter, which then takes the direct path
                        // once it runs on the STA thread.
                        return ((IMARoadReferencePointAdvanced)this).AbsoluteY;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointAbsoluteYBasedInternal)this).AbsoluteY;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).AbsoluteY = trans_value;
                    };
                    // The value travels as the delegate argument, so the STA-side call writes
                    // exactly what the client passed.
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointAbsoluteYBasedInternal)this).AbsoluteY = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern again, for AbsoluteZ through IReferencePointAbsoluteZBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.AbsoluteZ
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).AbsoluteZ;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Reads the absolute height, not the relative Z that the COM Z member
                        // returns.
                        ret = ((IReferencePointAbsoluteZBasedInternal)this).AbsoluteZ;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).AbsoluteZ = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointAbsoluteZBasedInternal)this).AbsoluteZ = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM access to AngleX through IReferencePointAngleXBasedInternal, with the same thread
        /// move and validity check.
        /// </summary>
        double IMARoadReferencePointAdvanced.AngleX
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).AngleX;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointAngleXBasedInternal)this).AngleX;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).AngleX = trans_value;
                    };
                    // Moves the write to the STA thread; the direct branch runs only when no move
                    // is needed.
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointAngleXBasedInternal)this).AngleX = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern for AngleY through IReferencePointAngleYBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.AngleY
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).AngleY;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointAngleYBasedInternal)this).AngleY;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).AngleY = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointAngleYBasedInternal)this).AngleY = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern for AngleZ through IReferencePointAngleZBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.AngleZ
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).AngleZ;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointAngleZBasedInternal)this).AngleZ;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).AngleZ = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointAngleZBasedInternal)this).AngleZ = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM D reaches the data through IRoadReferencePointBasicInternal, the same interface that
        /// S uses.
        /// </summary>
        double IMARoadReferencePointAdvanced.D
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).D;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // A value that passed the getter path is returned as read, with no
                        // tolerance check on reads.
                        ret = ((IRoadReferencePointBasicInternal)this).D;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).D = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadReferencePointBasicInternal)this).D = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM access to the mode flag. It uses Boolean wrappers instead of Double ones, but the
        /// same thread move and validity check as the double members.
        /// </summary>
        bool IMARoadReferencePointAdvanced.EnableAbsoluteCoordinates
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Boolean> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).EnableAbsoluteCoordinates;
                    };
                    return m_STAInvoker.Call<Boolean>(stacallwrapper);
                }
                // ret starts as false, but a valid element returns the read flag and an invalid
                // one throws, so this default is not returned.
                Boolean ret = false;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        // Reads the flag through IRoadReferencePointAdvancedInternal, the
                        // interface that only this member uses.
                        ret = ((IRoadReferencePointAdvancedInternal)this).EnableAbsoluteCoordinates;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Boolean> stacallwrapper = delegate(Boolean trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).EnableAbsoluteCoordinates = trans_value;
                    };
                    m_STAInvoker.Call<Boolean>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadReferencePointAdvancedInternal)this).EnableAbsoluteCoordinates = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM access to RelativeAngleX through IReferencePointRelativeAngleXBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.RelativeAngleX
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).RelativeAngleX;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointRelativeAngleXBasedInternal)this).RelativeAngleX;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).RelativeAngleX = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointRelativeAngleXBasedInternal)this).RelativeAngleX = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern for RelativeAngleY through IReferencePointRelativeAngleYBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.RelativeAngleY
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).RelativeAngleY;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointRelativeAngleYBasedInternal)this).RelativeAngleY;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).RelativeAngleY = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointRelativeAngleYBasedInternal)this).RelativeAngleY = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern for RelativeAngleZ through IReferencePointRelativeAngleZBasedInternal.
        /// </summary>
        double IMARoadReferencePointAdvanced.RelativeAngleZ
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).RelativeAngleZ;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointRelativeAngleZBasedInternal)this).RelativeAngleZ;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).RelativeAngleZ = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointRelativeAngleZBasedInternal)this).RelativeAngleZ = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM access to S through IRoadReferencePointBasicInternal, the same interface used for D.
        /// </summary>
        double IMARoadReferencePointAdvanced.S
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).S;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IRoadReferencePointBasicInternal)this).S;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).S = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadReferencePointBasicInternal)this).S = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM Z is the relative height, reached through IReferencePointZBasedInternal; the
        /// absolute height is the separate AbsoluteZ member.
        /// </summary>
        double IMARoadReferencePointAdvanced.Z
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Double> stacallwrapper = delegate()
                    {
                        return ((IMARoadReferencePointAdvanced)this).Z;
                    };
                    return m_STAInvoker.Call<Double>(stacallwrapper);
                }
                Double ret = Double.NaN;
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ret = ((IReferencePointZBasedInternal)this).Z;
                        return ret;
                    }
                    else  // Invalid object
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<Double> stacallwrapper = delegate(Double trans_value)
                    {
                        ((IMARoadReferencePointAdvanced)this).Z = trans_value;
                    };
                    m_STAInvoker.Call<Double>(stacallwrapper, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IReferencePointZBasedInternal)this).Z = value;
                        }
                        else  // Invalid object
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds an alias for the named property through IBaseAliasElementInternal and returns that
        /// call's Boolean result. PropertyName is passed on unchanged, with no null or empty check
        /// here.
        /// </summary>
        Boolean IMARoadReferencePointAdvanced.AddAlias(String PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // This wrapper has two type arguments, so it carries the String argument and the
                // Boolean result across the thread move.
                STAInvoker.STACallWrapper<Boolean, String> stacallwrapper = delegate(String trans_PropertyName)
                {
                    return ((IMARoadReferencePointAdvanced)this).AddAlias(trans_PropertyName);
                };
                return m_STAInvoker.Call<Boolean, String>(stacallwrapper, PropertyName);
            }
            // ret starts as false, but as in the other getters, the valid path returns the alias
            // result and the invalid path throws.
            Boolean ret = false;
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    // Forwards through the internal alias interface rather than the COM interface,
                    // so this call does not loop back into this method.
                    ret = ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    return ret;
                }
                else  // Invalid object
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }
    }
}
