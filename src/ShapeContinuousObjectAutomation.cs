using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Shape continuous object automation class.
    /// </summary>
    /// <exclude/>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMAShapeContinuousObject))]
    public class ShapeContinuousObjectAutomation : ShapeBase, IMAShapeContinuousObject, IShapeContinuousObjectInternal
    {
        #region private members

        /// <summary>
        /// Created once in the constructor and invalidated together with this wrapper in
        /// DisableElement; it outlives geometry type changes because it swaps its own inner
        /// element.
        /// </summary>
        private ShapeGeometryAutomation geometry;

        #endregion

        /// <summary>
        /// Initializes a new Automation instance for shape continuous object.
        /// </summary>
        /// <param name="shape">The encapsulated shape. Should not be null.</param>
        public ShapeContinuousObjectAutomation(Shape shape)
            : base(shape)
        {
            // Only continuous objects are accepted, so the cast in the ShapeObject property below
            // cannot fail for any instance that was constructed.
            if (shape.ShapeObject.Type != ShapeObjectTypes.ContinuousObject)
            {
                throw new ArgumentException("Shapeobject is not of type continuous object.");
            }

            // Uses the cast ShapeObject property, which is valid only after the type check above
            // has passed.
            geometry = new ShapeGeometryAutomation(ShapeObject);
        }

        /// <summary>
        /// The geometry wrapper is invalidated first, so COM clients still holding it get "Object
        /// is invalid." instead of reaching a disabled shape.
        /// </summary>
        protected override void DisableElement()
        {
            geometry.IsValid = false;
            base.DisableElement();
        }

        #region private members

        /// <summary>
        /// The cast holds because the constructor rejects any shape object that is not a continuous
        /// object.
        /// </summary>
        private ContinuousObject ShapeObject => (ContinuousObject)EncapsulatedObject.ShapeObject;
        #endregion

        /// <summary>
        /// Adds an alias for the current shape continuous object.
        /// </summary>
        /// <param name="PropertyName">For OffsetBasedShapeObject only supported for the continuous objects the ShapeProperty "Offset"
        /// For the shapeContinuousObject "GuardRail", the following properties are possible: "LeftHeight", "RightHeight", "LeftAngle", "RightAngle". If the shape uses the geometry from the archive the offset is supported only.
        /// For the shapeContinuousObject "Barrier", the properties "Offset".
        /// For the shapeContinuousObject "ConcreteWall", no property alias is possible.
        /// <exception cref="ArgumentException">This function is not support for the current PropertyName.</exception>
        /// <exception cref="InvalidOperationException">This function is not yet supported for the current encapsulated object.</exception>
        /// The method returns true to indicate a successful icon modification.
        /// The method returns false if the property name can not be added as icon.
        /// </param>
        public override bool AddAlias(string PropertyName)
        {
            // "Offset" is handled here against the continuous object itself, and every other
            // property name goes to the base implementation. The comparison is ordinal and
            // case-sensitive, and a null name throws a NullReferenceException here.
            if (PropertyName.Equals("Offset"))
                return AddAlias(PropertyName, ShapeObject);
            return base.AddAlias(PropertyName);
        }

        #region internal interface members

        /// <summary>
        /// Gets the internal geometry.
        /// </summary>
        public IShapeGeometryInternal Geometry => geometry;

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        [DataPropertyName("InitialOffset")]
        public double Offset
        {
            // Reads InitialOffset, so the value reflects the object's stored initial offset.
            get => ShapeObject.InitialOffset;
            set
            {
                // The model may clamp or reject the assignment without throwing. The read-back
                // below detects this, but the stored value has already changed by the time the
                // exception is raised.
                ShapeObject.InitialOffset = value;
                // Any deviation larger than the configured minimal double value counts as a
                // rejected value. For example, if 5.0 is set and the model keeps 3.0, the
                // difference of 2.0 raises the exception.
                if (Math.Abs(ShapeObject.InitialOffset - value) >
                    DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion

        #region Automation COM interface methods

        /// <summary>
        /// sta invoker for this instance
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Gets or sets the description of the shape.
        /// </summary>
        string IMAShapeContinuousObject.Description
        {
            get
            {
                // Every COM member follows the same pattern: if the call arrives off the STA
                // thread, it re-enters itself through the invoker, so the body below only ever
                // runs on the STA thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IMAShapeContinuousObject)this).Description);
                    return m_STAInvoker.Call<string>(d);
                }

                // AutomationFlag marks the scope as an automation call for the duration of the
                // access and is released by using, even when an exception is thrown.
                using (new AutomationFlag(true))
                {
                    // A disabled wrapper reports invalidity as a COMException, so automation
                    // clients receive an HRESULT rather than a managed exception type.
                    if (IsValid == true)
                    {
                        return ((IBaseShapeInternal)this).Description;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> d = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAShapeContinuousObject)this).Description = v);
                    m_STAInvoker.Call<string>(d, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        ((IBaseShapeInternal)this).Description = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the geometry of the shape.
        /// </summary>
        IMAShapeGeometry IMAShapeContinuousObject.Geometry
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMAShapeGeometry> d = new STAInvoker.STACallWrapper<IMAShapeGeometry>(() => ((IMAShapeContinuousObject)this).Geometry);
                    return m_STAInvoker.Call<IMAShapeGeometry>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        // Returns the single wrapper created in the constructor, so repeated reads
                        // give the same object even after the geometry type changes.
                        return (IMAShapeGeometry)Geometry;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ID of the shape.
        /// </summary>
        int IMAShapeContinuousObject.ID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>(() => ((IMAShapeContinuousObject)this).ID);
                    return m_STAInvoker.Call<int>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return ((IBaseShapeInternal)this).ID;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<int> d = new STAInvoker.STACallWrapperVoid<int>(v => ((IMAShapeContinuousObject)this).ID = v);
                    m_STAInvoker.Call<int>(d, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        ((IBaseShapeInternal)this).ID = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the shape.
        /// </summary>
        string IMAShapeContinuousObject.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IMAShapeContinuousObject)this).Name);
                    return m_STAInvoker.Call<string>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return ((IBaseShapeInternal)this).Name;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> d = new STAInvoker.STACallWrapperVoid<string>(v => ((IMAShapeContinuousObject)this).Name = v);
                    m_STAInvoker.Call<string>(d, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        ((IBaseShapeInternal)this).Name = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }


        /// <summary>
        /// Gets the nodes.
        /// </summary>
        IMANodes IMAShapeContinuousObject.Nodes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IMANodes> d = new STAInvoker.STACallWrapper<IMANodes>(() => ((IMAShapeContinuousObject)this).Nodes);
                    return m_STAInvoker.Call<IMANodes>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        // The cast assumes the internal nodes object also implements IMANodes, and
                        // an InvalidCastException is raised otherwise.
                        return (IMANodes)((IBaseShapeInternal)this).Nodes;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the offset of the shape.
        /// </summary>
        double IMAShapeContinuousObject.Offset
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<double> d = new STAInvoker.STACallWrapper<double>(() => ((IMAShapeContinuousObject)this).Offset);
                    return m_STAInvoker.Call<double>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return Offset;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<double> d = new STAInvoker.STACallWrapperVoid<double>(v => ((IMAShapeContinuousObject)this).Offset = v);
                    m_STAInvoker.Call<double>(d, value);
                    return;
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        // Goes through the Offset property, so a value the model does not keep
                        // surfaces as ArgumentOutOfRangeException after the offset has already
                        // been modified.
                        Offset = value;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the position of the shape.
        /// </summary>
        object IMAShapeContinuousObject.Position
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> d = new STAInvoker.STACallWrapper<object>(() => ((IMAShapeContinuousObject)this).Position);
                    return m_STAInvoker.Call<object>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return ((IBaseShapeInternal)this).Position;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the type of the shape.
        /// </summary>
        ShapeTypesInternal IMAShapeContinuousObject.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ShapeTypesInternal> d = new STAInvoker.STACallWrapper<ShapeTypesInternal>(() => ((IMAShapeContinuousObject)this).Type);
                    return m_STAInvoker.Call<ShapeTypesInternal>(d);
                }

                using (new AutomationFlag(true))
                {
                    if (IsValid == true)
                    {
                        return ((IBaseShapeInternal)this).Type;
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Adds an alias for the current shape continuous object.
        /// </summary>
        /// <param name="PropertyName">For OffsetBasedShapeObject only supported for the continuous objects the ShapeProperty "Offset"
        /// For the shapeContinuousObject "GuardRail", the following properties are possible: "LeftHeight", "RightHeight", "LeftAngle", "RightAngle". If the shape uses the geometry from the archive the offset is supported only.
        /// For the shapeContinuousObject "Barrier", the properties "Offset".
        /// For the shapeContinuousObject "ConcreteWall", no property alias is possible.
        /// <exception cref="ArgumentException">This function is not support for the current PropertyName.</exception>
        /// <exception cref="InvalidOperationException">This function is not yet supported for the current encapsulated object.</exception>
        /// The method returns true to indicate a successful icon modification.
        /// The method returns false if the property name can not be added as icon.
        /// </param>
        bool IMAShapeContinuousObject.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The method group binds to the COM AddAlias itself, so the marshalled call runs
                // the same validity check on the STA thread.
                STAInvoker.STACallWrapper<bool, string> d = new STAInvoker.STACallWrapper<bool, string>(((IMAShapeContinuousObject)this).AddAlias);
                return m_STAInvoker.Call<bool, string>(d, PropertyName);
            }

            using (new AutomationFlag(true))
            {
                if (IsValid == true)
                {
                    // Dispatches through the internal alias interface, which reaches the override
                    // above with its special handling for "Offset".
                    return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    throw new COMException("Object is invalid.");
                }
            }
        }

        #endregion
    }
}
