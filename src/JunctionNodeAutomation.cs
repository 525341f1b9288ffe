/*
 * Exposes a road-junction node to COM automation clients by wrapping a JunctionNode that the base
 * class holds as EncapsulatedObject. Each IMAJunctionNode member first checks
 * m_STAInvoker.InvokeRequired. If it is set, the member hands the invoker a lambda that calls the
 * same member again. Otherwise it raises an AutomationFlag for the scope, rejects an invalid
 * object with a COMException and forwards to the IJunctionNodeInternal member of the same name.
 * The public properties read and write the node data, and coordinate writes are checked by reading
 * the stored value back; changing the section type only raises ChangeType for a subscriber to
 * carry out.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAJunctionNode))]
    public class JunctionNodeAutomation : NodeBase, IMAJunctionNode, IJunctionNodeInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Shared by every IMAJunctionNode member to decide whether a call must be rerouted through
        /// Call before it touches the node.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Handler signature for ChangeType; the event args carry the requested data-layer section
        /// type, already mapped from JunctionSectionTypesInternal.
        /// </summary>
        public delegate void ChangeTypeEventHandler(object sender, ChangeJunctionSectionTypeEventArgs e);

        /// <summary>
        /// Wraps the given junction node; a null node is rejected with ArgumentNullException.
        /// </summary>
        public JunctionNodeAutomation(
          torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode node)
          : base((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Node)node)
        {
            if ((object)node == null)
                throw new ArgumentNullException(nameof(node));
        }

        /// <summary>
        /// Raised by the SectionType setter, which never changes the node itself; with no
        /// subscriber attached, setting SectionType has no effect.
        /// </summary>
        public event JunctionNodeAutomation.ChangeTypeEventHandler ChangeType;

        /// <summary>
        /// The result is whatever the two-argument AddAlias overload returns for the chosen
        /// container. Matching uses string.Equals, so it is ordinal and case-sensitive: "relativex"
        /// goes to the node rather than the relative position, and a null name throws
        /// NullReferenceException.
        /// </summary>
        public override bool AddAlias(string PropertyName)
        {
            // The relative coordinates live on the relative position object rather than on the
            // node, so their aliases must be registered against that container; every other
            // property name goes to the current node.
            if (PropertyName.Equals("RelativeX") || PropertyName.Equals("RelativeY"))
                return this.AddAlias(PropertyName, (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IPropertyReferenceContainer)((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).RelativePosition);
            return this.AddAlias(PropertyName, this.EncapsulatedObject);
        }

        public JunctionSectionTypesInternal SectionType
        {
            get
            {
                // Only Spline reads as Spline; every other data-layer section type reads as
                // LinearTangent.
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).SectionType != torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.JunctionSectionTypes.Spline ? JunctionSectionTypesInternal.LinearTangent : JunctionSectionTypesInternal.Spline;
            }
            set
            {
                // Setting the current value returns early, so a no-op raises no ChangeType event.
                if (this.SectionType == value)
                    return;
                // LinearTangent is the default target. It is replaced with Spline below, and any
                // enum value that is neither Spline nor LinearTangent (for example an integer cast
                // to the enum) makes the setter throw.
                torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.JunctionSectionTypes junctionSectionTypes = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.JunctionSectionTypes.LinearTangent;
                if (value == JunctionSectionTypesInternal.Spline)
                    junctionSectionTypes = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.JunctionSectionTypes.Spline;
                else if (value != JunctionSectionTypesInternal.LinearTangent)
                    throw new ArgumentOutOfRangeException();
                // The node is not modified here; the requested type goes to subscribers, and the
                // getter shows the new value only after a handler has applied it.
                this.ChangeType?.Invoke((object)this, new ChangeJunctionSectionTypeEventArgs()
                {
                    Type = junctionSectionTypes
                });
            }
        }

        /// <summary>
        /// Pattern shared by all IMAJunctionNode members: when InvokeRequired is true, the lambda
        /// re-enters this same member through m_STAInvoker, and only the branch taken when it is
        /// false touches the node. AutomationFlag lives for the using block, so it is disposed even
        /// if the IsValid check fails or the forwarded call throws.
        /// </summary>
        double IMAJunctionNode.EndAngle
        {
            get
            {
                // The getter returns the invoker's result directly; the re-entered call passes
                // through the same checks.
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionNode)this).EndAngle));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).EndAngle;
                    // An invalid object reaches COM clients as a COMException rather than as a
                    // data-layer error.
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                // Setter counterpart: the value is passed to Call and fed back into this setter
                // through the lambda parameter v.
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<double>((STAInvoker.STACallWrapperVoid<double>)((double v) => ((IMAJunctionNode)this).EndAngle = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).EndAngle = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as EndAngle; forwards to RelativeX, which writes the relative position and
        /// checks the stored value.
        /// </summary>
        double IMAJunctionNode.RelativeX
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionNode)this).RelativeX));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).RelativeX;
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<double>((STAInvoker.STACallWrapperVoid<double>)((double v) => ((IMAJunctionNode)this).RelativeX = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).RelativeX = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as EndAngle; forwards to RelativeY.
        /// </summary>
        double IMAJunctionNode.RelativeY
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionNode)this).RelativeY));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).RelativeY;
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<double>((STAInvoker.STACallWrapperVoid<double>)((double v) => ((IMAJunctionNode)this).RelativeY = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).RelativeY = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch; a set here ends in the public SectionType setter, which raises ChangeType
        /// instead of changing the node itself.
        /// </summary>
        JunctionSectionTypesInternal IMAJunctionNode.SectionType
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<JunctionSectionTypesInternal>(new STAInvoker.STACallWrapper<JunctionSectionTypesInternal>(() => ((IMAJunctionNode)this).SectionType));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).SectionType;
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<JunctionSectionTypesInternal>((STAInvoker.STACallWrapperVoid<JunctionSectionTypesInternal>)((JunctionSectionTypesInternal v) => ((IMAJunctionNode)this).SectionType = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).SectionType = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch; forwards to StartAngle, which throws unless the section type is Spline.
        /// </summary>
        double IMAJunctionNode.StartAngle
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionNode)this).StartAngle));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).StartAngle;
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<double>((STAInvoker.STACallWrapperVoid<double>)((double v) => ((IMAJunctionNode)this).StartAngle = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).StartAngle = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch; X and Y address the absolute position, unlike RelativeX and RelativeY.
        /// </summary>
        double IMAJunctionNode.X
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionNode)this).X));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).X;
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<double>((STAInvoker.STACallWrapperVoid<double>)((double v) => ((IMAJunctionNode)this).X = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).X = value;
                    }
                }
            }
        }

        double IMAJunctionNode.Y
        {
            get
            {
                if (this.m_STAInvoker.InvokeRequired)
                    return this.m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMAJunctionNode)this).Y));
                using (new AutomationFlag(true))
                {
                    if (this.IsValid)
                        return ((IJunctionNodeInternal)this).Y;
                    throw new COMException("Object is invalid.");
                }
            }
            set
            {
                if (this.m_STAInvoker.InvokeRequired)
                    this.m_STAInvoker.Call<double>((STAInvoker.STACallWrapperVoid<double>)((double v) => ((IMAJunctionNode)this).Y = v), value);
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (!this.IsValid)
                            throw new COMException("Object is invalid.");
                        ((IJunctionNodeInternal)this).Y = value;
                    }
                }
            }
        }

        /// <summary>
        /// The method group itself is passed to the invoker, with PropertyName as its argument; on
        /// the direct path the alias is added through IBaseAliasElementInternal.
        /// </summary>
        bool IMAJunctionNode.AddAlias(string PropertyName)
        {
            if (this.m_STAInvoker.InvokeRequired)
                return this.m_STAInvoker.Call<bool, string>(new STAInvoker.STACallWrapper<bool, string>(((IMAJunctionNode)this).AddAlias), PropertyName);
            using (new AutomationFlag(true))
            {
                if (this.IsValid)
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Maps to the spline node's Tangent property, as the DataPropertyName tag records. In both
        /// accessors the Spline check runs before the cast to JunctionNodeSpline, so a
        /// LinearTangent section fails with a plain Exception from the check.
        /// </summary>
        [DataPropertyName("Tangent")]
        public double EndAngle
        {
            get
            {
                if (!this.SectionType.Equals(JunctionSectionTypesInternal.Spline))
                    throw new Exception("StartAngle is only supported by section type spline!");
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).Tangent;
            }
            set
            {
                if (!this.SectionType.Equals(JunctionSectionTypesInternal.Spline))
                    throw new Exception("StartAngle is only supported by section type spline!");
                ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).Tangent = value;
            }
        }

        /// <summary>
        /// Reads and writes the X of the node's RelativePosition point; the tag names the
        /// underlying property X.
        /// </summary>
        [DataPropertyName("X")]
        public double RelativeX
        {
            get
            {
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).RelativePosition.X;
            }
            // The write is checked by reading it back: if the stored X differs from the request by
            // more than MinimalDoubleValue, ArgumentOutOfRangeException is thrown. For example,
            // requesting 5.0 when the point keeps 4.0 gives a gap of 1.0, which throws, and the
            // point still holds 4.0 because nothing is restored.
            set
            {
                torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IPoint relativePosition = ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).RelativePosition;
                relativePosition.X = value;
                if (Math.Abs(relativePosition.X - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Mirror of RelativeX for the Y coordinate, with the same read-back check against
        /// MinimalDoubleValue.
        /// </summary>
        [DataPropertyName("Y")]
        public double RelativeY
        {
            get
            {
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).RelativePosition.Y;
            }
            set
            {
                torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.IPoint relativePosition = ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).RelativePosition;
                relativePosition.Y = value;
                if (Math.Abs(relativePosition.Y - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Guarded like EndAngle: in both accessors the Spline check comes before the
        /// JunctionNodeSpline cast.
        /// </summary>
        [DataPropertyName("StartAngle")]
        public double StartAngle
        {
            get
            {
                if (!this.SectionType.Equals(JunctionSectionTypesInternal.Spline))
                    throw new Exception("StartAngle is only supported by section type spline!");
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).StartAngle;
            }
            set
            {
                if (!this.SectionType.Equals(JunctionSectionTypesInternal.Spline))
                    throw new Exception("StartAngle is only supported by section type spline!");
                ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNodeSpline)(torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).StartAngle = value;
            }
        }

        /// <summary>
        /// Reads the absolute position through ReadOnlyX, but a write must cast AbsolutePosition to
        /// JunctionPosition; if it is another type, the cast throws InvalidCastException before any
        /// value is written.
        /// </summary>
        public double X
        {
            get
            {
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).AbsolutePosition.ReadOnlyX;
            }
            set
            {
                torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionPosition absolutePosition = (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionPosition)((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).AbsolutePosition;
                absolutePosition.X = value;
                // Same read-back rule as RelativeX: a stored value off by more than
                // MinimalDoubleValue throws ArgumentOutOfRangeException without undoing the write.
                if (Math.Abs(absolutePosition.X - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Mirror of X for the Y coordinate: ReadOnlyY for reads, a JunctionPosition cast for
        /// writes, then the tolerance check.
        /// </summary>
        public double Y
        {
            get
            {
                return ((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).AbsolutePosition.ReadOnlyY;
            }
            set
            {
                torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionPosition absolutePosition = (torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionPosition)((torneTec.ScenarioManagement.ScenarioAccess.Data.Road.JunctionNode)this.EncapsulatedObject).AbsolutePosition;
                absolutePosition.Y = value;
                if (Math.Abs(absolutePosition.Y - value) > torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues.DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
