/*
 * Exposes one road shape of the repeating-object kind to COM automation clients by wrapping a
 * model Shape whose ShapeObject is a RepeatingObject. Each COM member on IMAShapeRepeatingObject
 * first moves the call onto the STAInvoker's thread when InvokeRequired is true. It then runs the
 * access inside GetIfValid or SetIfValid, which set an AutomationFlag scope and refuse access once
 * the wrapper is invalid. Finally it forwards to the IShapeRepeatingObjectInternal or
 * IBaseShapeInternal members. The repeating-object setters write straight into the model and then
 * read the value back, throwing ArgumentOutOfRangeException when the model did not keep what was
 * asked for.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// object only through its interfaces, with IMAShapeRepeatingObject as the default one.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IMAShapeRepeatingObject))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ShapeRepeatingObjectAutomation : ShapeBase, IMAShapeRepeatingObject, IShapeRepeatingObjectInternal, IBaseShapeInternal, IBaseAliasElementInternal
    {
        #region private members
        /// <summary>
        /// Automation wrapper for the shape's traffic object container. It is created once in the
        /// constructor, returned as the same instance by TrafficObjectType, and marked invalid
        /// together with this shape in DisableElement.
        /// </summary>
        private ActiveTrafficObjectTypeAutomation trafficObjects;
        #endregion
        #region construction and destruction

        public ShapeRepeatingObjectAutomation(Shape shape)
            : base(shape)
        {
            // The type is checked before the traffic object wrapper is built, so a shape of any
            // other kind fails with ArgumentException and no wrapper is created.
            if (shape.ShapeObject.Type != ShapeObjectTypes.RepeatingObject)
            {
                throw new ArgumentException("Shapeobject is not of type repeating object.");
            }
            // Reads the container through the ShapeObject helper, which goes back to the base
            // class's EncapsulatedObject rather than the constructor argument.
            this.trafficObjects = new ActiveTrafficObjectTypeAutomation(this.ShapeObject.TrafficObjectContainer);
        }

        #endregion

        #region overrides

        /// <summary>
        /// Chooses which model object owns the aliased property before handing it to the base alias
        /// logic. The names tested are the automation property names, not the DataPropertyName
        /// values on the members below.
        /// </summary>
        public override bool AddAlias(string PropertyName)
        {
            // These six properties live on the RepeatingObject itself, so it serves as the
            // property reference container. The match is case-sensitive and exact, so "offset"
            // falls through to the last branch.
            if ((PropertyName.Equals("Offset")|| PropertyName.Equals("Distance") || PropertyName.Equals("OffsetToOwner") || PropertyName.Equals("AngleX") || PropertyName.Equals("AngleY") || PropertyName.Equals("AngleZ")))
            {
                return base.AddAlias(PropertyName, (IPropertyReferenceContainer)this.ShapeObject);
            }
            else if (PropertyName.Equals("TrafficObjectType"))
            {
                // The traffic object type is held by the nested TrafficObjectContainer, so that
                // container owns the alias instead of the shape object.
                return base.AddAlias(PropertyName, (IPropertyReferenceContainer)this.ShapeObject.TrafficObjectContainer);
            }
            // Any other name, such as Name or Description, is left to the base class's default
            // handling.
            return base.AddAlias(PropertyName);
        }

        #endregion

        #region protected members
        /// <summary>
        /// One invoker per instance, created with the object. Every IMAShapeRepeatingObject member
        /// asks it whether the current thread must hand the call over.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        protected override void DisableElement()
        {
            // The child wrapper is invalidated before the base disables this shape, so a
            // TrafficObjectType reference still held by a client is switched off along with its
            // owner.
            this.trafficObjects.IsValid = false;
            base.DisableElement();
        }

        #endregion

        #region helper properties
        /// <summary>
        /// Casts twice on every access: EncapsulatedObject to Shape, then its ShapeObject to
        /// RepeatingObject. The constructor's type check is what makes the second cast expected to
        /// succeed.
        /// </summary>
        private RepeatingObject ShapeObject
        {
            get { return (RepeatingObject)(((Shape)base.EncapsulatedObject).ShapeObject); }
        }
        #endregion

        #region helper methods
        /// <summary>
        /// The AutomationFlag scope spans both the IsValid test and the getter, and the using block
        /// disposes it even when the getter or the invalid-object path throws.
        /// </summary>
        private T GetIfValid<T>(Func<T> getter)
        {
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    return getter();
                }
                // Invalid wrappers report failure as COMException, so COM clients see an error
                // result rather than a managed exception type.
                throw new COMException("Object is invalid.");
            }
        }

        /// <summary>
        /// Mirror of GetIfValid for writes: the same flag scope and validity test, with a void
        /// setter and an early return on success.
        /// </summary>
        private void SetIfValid(Action setter)
        {
            using (new AutomationFlag(true))
            {
                if (IsValid)
                {
                    setter();
                    return;
                }
                throw new COMException("Object is invalid.");
            }
        }
        #endregion

        #region IShapeRepeatingObjectInternal Members
        /// <summary>
        /// Returns the wrapper created in the constructor, not a new one per call, so every caller
        /// shares one object and one validity state.
        /// </summary>
        [DataPropertyName("TrafficObjectPath")]
        public Automation.Internal.IActiveTrafficObjectTypeInternal TrafficObjectType
        {
            get { return trafficObjects; }
        }

        /// <summary>
        /// InitialOffset is reached through an OffsetBasedShapeObject cast on each access, in both
        /// the getter and the setter.
        /// </summary>
        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            get { return ((OffsetBasedShapeObject)this.ShapeObject).InitialOffset; }
            set 
            { 
                ((OffsetBasedShapeObject)this.ShapeObject).InitialOffset = value;
                // The value is stored first and only then compared, so a rejected value stays in
                // the model. For example, if the model keeps 2.0 after being given 2.5, the
                // difference 0.5 exceeds the tolerance (unless the tolerance is larger) and the
                // setter throws while 2.0 remains stored.
                if(Math.Abs(((OffsetBasedShapeObject)ShapeObject).InitialOffset - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("Distance")]
        public double Distance
        {
            get { return this.ShapeObject.Distance; }
            set
            {
                this.ShapeObject.Distance = value;
                // Same store-then-verify rule as Offset: the model may adjust Distance, and any
                // difference beyond MinimalDoubleValue is reported as ArgumentOutOfRangeException
                // after the write.
                if (Math.Abs(this.ShapeObject.Distance - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("OffsetToOwner")]
        public double OffsetToOwner
        {
            get { return this.ShapeObject.OffsetToOwner; }
            set 
            { 
                this.ShapeObject.OffsetToOwner = value;
                // Same store-then-verify rule, applied to the offset from the owner.
                if (Math.Abs(this.ShapeObject.OffsetToOwner - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("RelativeAngleX")]
        public double AngleX
        {
            get { return this.ShapeObject.RelativeAngleX; }
            set
            {
                this.ShapeObject.RelativeAngleX = value;
                // The read-back is compared with RangeDegree(value), not with value, so an input
                // that the model stores in its normalized degree form passes. Unlike the other
                // setters, this check uses >=, so a difference exactly equal to MinimalDoubleValue
                // also throws.
                if (Math.Abs(this.ShapeObject.RelativeAngleX - CircleBasedSegment.RangeDegree(value)) >= DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        [DataPropertyName("RelativeAngleY")]
        public double AngleY
        {
            get { return this.ShapeObject.RelativeAngleY; }
            set
            {
                this.ShapeObject.RelativeAngleY = value;
                // Same normalized read-back check as AngleX, applied to the Y angle.
                if (Math.Abs(this.ShapeObject.RelativeAngleY - CircleBasedSegment.RangeDegree(value)) >= DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        [DataPropertyName("RelativeAngleZ")]
        public double AngleZ
        {
            get { return this.ShapeObject.RelativeAngleZ; }
            set
            {
                this.ShapeObject.RelativeAngleZ = value;
                // Same normalized read-back check as AngleX, applied to the Z angle.
                if (Math.Abs(this.ShapeObject.RelativeAngleZ - CircleBasedSegment.RangeDegree(value)) >= DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion

        #region IMAShapeRepeatingObject Members
        double IMAShapeRepeatingObject.AngleX
        {
            get
            {
                // When the caller is on the wrong thread, the call is repackaged and run through
                // the invoker. Every COM member below repeats this two-path pattern.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda re-enters this same COM member. It therefore takes the direct
                    // GetIfValid path only when InvokeRequired is false on the thread where Call
                    // runs it.
                    STAInvoker.STACallWrapper<double> call = () => ((IMAShapeRepeatingObject)this).AngleX;
                    return m_STAInvoker.Call<double>(call);
                }
                // The direct path reaches the public AngleX implementation through the internal
                // interface, so its validity guard and flag scope apply to the read.
                return GetIfValid(() => ((IShapeRepeatingObjectInternal)this).AngleX);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // For setters the value travels as the lambda's argument v instead of being
                    // captured, and the call returns right after the invoker finishes.
                    STAInvoker.STACallWrapperVoid<double> call = v => ((IMAShapeRepeatingObject)this).AngleX = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                // The read-back check in the internal setter throws inside SetIfValid's flag
                // scope, so a range error reaches the COM caller only after the model has been
                // written.
                SetIfValid(() => ((IShapeRepeatingObjectInternal)this).AngleX = value);
            }
        }

        double IMAShapeRepeatingObject.AngleY
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = () => ((IMAShapeRepeatingObject)this).AngleY;
                    return m_STAInvoker.Call<double>(call);
                }
                return GetIfValid(() => ((IShapeRepeatingObjectInternal)this).AngleY);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = v => ((IMAShapeRepeatingObject)this).AngleY = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                SetIfValid(() => ((IShapeRepeatingObjectInternal)this).AngleY = value);
            }
        }

        double IMAShapeRepeatingObject.AngleZ
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = () => ((IMAShapeRepeatingObject)this).AngleZ;
                    return m_STAInvoker.Call<double>(call);
                }
                return GetIfValid(() => ((IShapeRepeatingObjectInternal)this).AngleZ);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = v => ((IMAShapeRepeatingObject)this).AngleZ = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                SetIfValid(() => ((IShapeRepeatingObjectInternal)this).AngleZ = value);
            }
        }

        string IMAShapeRepeatingObject.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = () => ((IMAShapeRepeatingObject)this).Description;
                    return m_STAInvoker.Call<string>(call);
                }
                // Description, ID, Name, Nodes, Position and Type come from IBaseShapeInternal,
                // which the class implements alongside the repeating-object members.
                return GetIfValid(() => ((IBaseShapeInternal)this).Description);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> call = v => ((IMAShapeRepeatingObject)this).Description = v;
                    m_STAInvoker.Call<string>(call, value);
                    return;
                }
                SetIfValid(() => ((IBaseShapeInternal)this).Description = value);
            }
        }

        double IMAShapeRepeatingObject.Distance
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = () => ((IMAShapeRepeatingObject)this).Distance;
                    return m_STAInvoker.Call<double>(call);
                }
                return GetIfValid(() => ((IShapeRepeatingObjectInternal)this).Distance);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = v => ((IMAShapeRepeatingObject)this).Distance = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                SetIfValid(() => ((IShapeRepeatingObjectInternal)this).Distance = value);
            }
        }

        int IMAShapeRepeatingObject.ID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> call = () => ((IMAShapeRepeatingObject)this).ID;
                    return m_STAInvoker.Call<int>(call);
                }
                return GetIfValid(() => ((IBaseShapeInternal)this).ID);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> call = v => ((IMAShapeRepeatingObject)this).ID = v;
                    m_STAInvoker.Call<int>(call, value);
                    return;
                }
                // ID is writable from COM as well as readable, and the write goes through the same
                // validity guard as every other setter.
                SetIfValid(() => ((IBaseShapeInternal)this).ID = value);
            }
        }

        string IMAShapeRepeatingObject.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = () => ((IMAShapeRepeatingObject)this).Name;
                    return m_STAInvoker.Call<string>(call);
                }
                return GetIfValid(() => ((IBaseShapeInternal)this).Name);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> call = v => ((IMAShapeRepeatingObject)this).Name = v;
                    m_STAInvoker.Call<string>(call, value);
                    return;
                }
                SetIfValid(() => ((IBaseShapeInternal)this).Name = value);
            }
        }

        IMANodes IMAShapeRepeatingObject.Nodes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMANodes> call = () => ((IMAShapeRepeatingObject)this).Nodes;
                    return m_STAInvoker.Call<IMANodes>(call);
                }
                // Casting through object defers the interface conversion to run time. It throws
                // InvalidCastException inside GetIfValid if the internal node collection does not
                // also implement IMANodes.
                return GetIfValid(() => (IMANodes)(object)((IBaseShapeInternal)this).Nodes);
            }
        }

        double IMAShapeRepeatingObject.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = () => ((IMAShapeRepeatingObject)this).Offset;
                    return m_STAInvoker.Call<double>(call);
                }
                return GetIfValid(() => ((IShapeRepeatingObjectInternal)this).Offset);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = v => ((IMAShapeRepeatingObject)this).Offset = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                SetIfValid(() => ((IShapeRepeatingObjectInternal)this).Offset = value);
            }
        }

        double IMAShapeRepeatingObject.OffsetToOwner
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> call = () => ((IMAShapeRepeatingObject)this).OffsetToOwner;
                    return m_STAInvoker.Call<double>(call);
                }
                return GetIfValid(() => ((IShapeRepeatingObjectInternal)this).OffsetToOwner);
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> call = v => ((IMAShapeRepeatingObject)this).OffsetToOwner = v;
                    m_STAInvoker.Call<double>(call, value);
                    return;
                }
                SetIfValid(() => ((IShapeRepeatingObjectInternal)this).OffsetToOwner = value);
            }
        }

        object IMAShapeRepeatingObject.Position
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> call = () => ((IMAShapeRepeatingObject)this).Position;
                    return m_STAInvoker.Call<object>(call);
                }
                // Position is passed as a plain object, so its actual type is whatever
                // IBaseShapeInternal.Position returns.
                return GetIfValid(() => ((IBaseShapeInternal)this).Position);
            }
        }

        IMAActiveTrafficObjectType IMAShapeRepeatingObject.TrafficObjectType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAActiveTrafficObjectType> call = () => ((IMAShapeRepeatingObject)this).TrafficObjectType;
                    return m_STAInvoker.Call<IMAActiveTrafficObjectType>(call);
                }
                // Hands out the shared traffic object wrapper under its COM interface, using the
                // same runtime cast through object as Nodes.
                return GetIfValid(() => (IMAActiveTrafficObjectType)(object)((IShapeRepeatingObjectInternal)this).TrafficObjectType);
            }
        }

        ShapeTypesInternal IMAShapeRepeatingObject.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ShapeTypesInternal> call = () => ((IMAShapeRepeatingObject)this).Type;
                    return m_STAInvoker.Call<ShapeTypesInternal>(call);
                }
                return GetIfValid(() => ((IBaseShapeInternal)this).Type);
            }
        }

        /// <summary>
        /// Unlike the properties, the thread hop passes the property name through a
        /// two-type-parameter wrapper, and the result of the alias attempt is returned to the
        /// caller.
        /// </summary>
        bool IMAShapeRepeatingObject.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> call = name => ((IMAShapeRepeatingObject)this).AddAlias(name);
                return m_STAInvoker.Call<bool, string>(call, PropertyName);
            }
            // Goes through the IBaseAliasElementInternal interface mapping under the validity
            // guard, so an invalid shape rejects alias requests with COMException before any
            // container is chosen.
            return GetIfValid(() => ((IBaseAliasElementInternal)this).AddAlias(PropertyName));
        }
        #endregion
    }
}
