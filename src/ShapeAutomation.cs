/*
 * Exposes a road shape to COM automation by wrapping a Shape and holding a type-specific ShapeBase
 * wrapper chosen from the shape object's type: line, continuous, repeating or trajectory object.
 * Whenever the Shape reports a change of its ShapeObject property, the old wrapper is marked
 * invalid and a new one is built. Activate therefore only requests a type change and then returns
 * whichever wrapper is current. Export writes the shape to a .mat file. The explicit IMAShape
 * members marshal onto the STA thread, set an automation flag and reject invalidated objects
 * before delegating to the public members.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.FactoryManager;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;
using STAInvoker = torneTec.Common.Automation.STAInvoker;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.Common.Types.Automation;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMAShape))]
	public class ShapeAutomation : ValidElement, IMAShape, IShapeInternal
	{
        
		/// <summary>
		/// Current type-specific wrapper; ShapePropertyChanged replaces it, and ActiveElement and
		/// Activate return it.
		/// </summary>
		private ShapeBase shape;
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// All three IMAShape members share this pattern. When needed, the call is replayed on the
        /// STA thread through m_STAInvoker. Otherwise it runs in an AutomationFlag scope and is
        /// forwarded to IShapeInternal, or it throws COMException once the object has been
        /// invalidated.
        /// </summary>
        object IMAShape.ActiveElement
	    {
	        get
	        {
	            if (m_STAInvoker.InvokeRequired)
	            {
	                var del = new STAInvoker.STACallWrapper<object>(() => ((IMAShape)this).ActiveElement);
	                return m_STAInvoker.Call(del);
	            }

	            using (new AutomationFlag(true))
	            {
	                if (IsValid)
	                {
	                    return ((IShapeInternal)this).ActiveElement;
	                }
	                else
	                {
	                    throw new COMException("Object is invalid.");
	                }
	            }
	        }
	    }

	    object IMAShape.Activate(object Type)
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<object, object>(((IMAShape)this).Activate);
	            return m_STAInvoker.Call(del, Type);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                return ((IShapeInternal)this).Activate(Type);
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }

	    bool IMAShape.Export(string Path, bool OverwriteExisting)
	    {
	        if (m_STAInvoker.InvokeRequired)
	        {
	            var del = new STAInvoker.STACallWrapper<bool, string, bool>(((IMAShape)this).Export);
	            return m_STAInvoker.Call(del, Path, OverwriteExisting);
	        }

	        using (new AutomationFlag(true))
	        {
	            if (IsValid)
	            {
	                return ((IShapeInternal)this).Export(Path, OverwriteExisting);
	            }
	            else
	            {
	                throw new COMException("Object is invalid.");
	            }
	        }
	    }

        /// <summary>
        /// Asks the factory manager for a new serializer on each access; Export uses it only to
        /// format the file path.
        /// </summary>
        private IXmlDataContractSerializer DataContractSerialization
        {
            get
            {
                return FactoryManager.Instance.GetFactory<IXmlDataContractSerializerFactory>().Create();
            }
        }


        /// <summary>
        /// Subscribes to the shape's property changes, then builds the wrapper matching
        /// ShapeObject.Type. For any other type the subscription is removed again before throwing,
        /// so the Shape keeps no handler that points at an unfinished object.
        /// </summary>
        public ShapeAutomation(Shape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            this.EncapsulatedObject = shape;
            this.EncapsulatedObject.PropertyChanged += ShapePropertyChanged;

            if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.Line)
            {
                this.shape = new ShapeLineAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.ContinuousObject)
            {
                this.shape = new ShapeContinuousObjectAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.RepeatingObject)
            {
                this.shape = new ShapeRepeatingObjectAutomation(EncapsulatedObject);
            }
            else if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.TrajectoryObject)
            {
                this.shape = new ShapeTrajectoryObjectAutomation(EncapsulatedObject);
            }
            else
            {
                this.EncapsulatedObject.PropertyChanged -= ShapePropertyChanged;
                throw new Exception("Not compatible shape type.");
            }
        }

        /// <summary>
        /// The wrapped shape; null after DisableElement.
        /// </summary>
        public Shape EncapsulatedObject
        {
            get;
            private set;
        }

		/// <summary>
		/// Invalidates the current wrapper and detaches from the shape, so later property changes
		/// no longer reach this object.
		/// </summary>
		protected override void DisableElement()
		{
			shape.IsValid = false;
		    EncapsulatedObject.PropertyChanged -= ShapePropertyChanged;
		    EncapsulatedObject = null;
	    }

        /// <summary>
        /// Only a ShapeObject change matters here. The old wrapper is invalidated first, so clients
        /// still holding it can no longer use it, and then a new wrapper is built for the new type.
        /// </summary>
        private void ShapePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ShapeObject"))
            {
                shape.IsValid = false;
                if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.Line)
                {
                    shape = new ShapeLineAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.ContinuousObject)
                {
                    shape = new ShapeContinuousObjectAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.RepeatingObject)
                {
                    shape = new ShapeRepeatingObjectAutomation(EncapsulatedObject);
                }
                else if (EncapsulatedObject.ShapeObject.Type == ShapeObjectTypes.TrajectoryObject)
                {
                    shape = new ShapeTrajectoryObjectAutomation(EncapsulatedObject);
                }
                else
                {
                    throw new Exception("Not compatible shape type.");
                }
            }
        }

		/// <summary>
		/// Parses the name case-insensitively into ShapeTypesInternal. When the shape already has
		/// the requested type, nothing changes. Otherwise the current wrapper is invalidated and
		/// the Shape is asked to change its object type. Unparsable names and enum values outside
		/// the four handled ones throw ArgumentOutOfRangeException.
		/// </summary>
		private object ActivateString(string type)
		{
            ShapeTypesInternal enumtype;
            if (Enum.TryParse(type, true, out enumtype))
            {
                if (enumtype == ShapeTypesInternal.Line)
                {
                    if (EncapsulatedObject.ShapeObject.Type != ShapeObjectTypes.Line)
                    {
                        shape.IsValid = false;
                        this.EncapsulatedObject.ChangeShapeObjectType(ShapeObjectTypes.Line);   
                    }
                }
                else if (enumtype == ShapeTypesInternal.ContinuousObject)
                {
                    if (EncapsulatedObject.ShapeObject.Type != ShapeObjectTypes.ContinuousObject)
                    {
                        shape.IsValid = false;
                        this.EncapsulatedObject.ChangeShapeObjectType(ShapeObjectTypes.ContinuousObject);
                    }
                }
                else if (enumtype == ShapeTypesInternal.RepeatingObject)
                {
                    if (EncapsulatedObject.ShapeObject.Type != ShapeObjectTypes.RepeatingObject)
                    {
                        shape.IsValid = false;
                        this.EncapsulatedObject.ChangeShapeObjectType(ShapeObjectTypes.RepeatingObject);
                    }
                }

                else if (enumtype == ShapeTypesInternal.TrajectoryObject)
                {
                    if (EncapsulatedObject.ShapeObject.Type != ShapeObjectTypes.TrajectoryObject)
                    {
                        shape.IsValid = false;
                        this.EncapsulatedObject.ChangeShapeObjectType(ShapeObjectTypes.TrajectoryObject);
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
                // The field is read after the type change, so if that change raised the
                // ShapeObject notification, the rebuilt wrapper is returned.
                return shape;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
		}

        
        /// <summary>
        /// Integers are mapped to their ShapeTypesInternal member name and then handled as a
        /// string. Undefined numbers and any other argument type end in
        /// ArgumentOutOfRangeException.
        /// </summary>
        public object Activate(object Type)
		{
            if (Type is string)
            {
                return ActivateString(Type as string);   
            }
		
			if (Type is int)
            {
                int number = (int)Type;
                string constName = Enum.GetName(typeof(ShapeTypesInternal), number);

                if ((constName != null) && (!constName.Equals(string.Empty)))
                {
                    return ActivateString(constName);
                }
            }
            throw new ArgumentOutOfRangeException();
        }

		/// <summary>
		/// Adds the .mat extension to Path through the serializer and writes the shape there. If
		/// the file exists and OverwriteExisting is false, nothing is written and false is
		/// returned; otherwise the exporter's result is returned.
		/// </summary>
		public bool Export(string Path, bool OverwriteExisting)
        {
            ShapeExporter exporter = new ShapeExporter();
            bool ret = false;

            string exportFile = DataContractSerialization.FormatFilePath(Path, ".mat");
            if (OverwriteExisting || !File.Exists(exportFile))
            {
                ret = exporter.ExportMatFile(exportFile, this.EncapsulatedObject);
            }
            return ret;
        }
        /// <summary>
        /// The current type-specific wrapper, typed as object for automation clients.
        /// </summary>
        public object ActiveElement
        {
            get
            {
                return shape;
            }
        }
	}
}
