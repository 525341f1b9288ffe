/*
 * Wraps a road Shape whose shape object is a free line for COM automation clients through
 * IMAShapeLine, and also serves the internal IShapeLineInternal view. The constructor rejects
 * non-line shapes and wraps the line's LineProperty in a single LinePropertyAutomation. Every
 * IMAShapeLine member asks the STAInvoker whether to redirect the call. If not, it runs under an
 * AutomationFlag, checks IsValid and forwards to IBaseShapeInternal or IShapeLineInternal. The
 * internal members read and write the FreeLineObject directly, and DisableElement invalidates the
 * child wrapper together with this one.
 */
using System;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[System.Runtime.InteropServices.ClassInterface(
		System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(IMAShapeLine))]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class ShapeLineAutomation :
		ShapeBase,
		IMAShapeLine,
		IShapeLineInternal
	{
		/// <summary>
		/// Single wrapper around the line's LineProperty, created in the constructor; Line hands
		/// out this same instance on every call, and DisableElement marks it invalid.
		/// </summary>
		private LinePropertyAutomation lineProperty;
		private STAInvoker m_STAInvoker;

		public ShapeLineAutomation(Shape shape)
		  : base(shape)
		{
			this.m_STAInvoker = new STAInvoker();
			// Only line shapes are accepted; the FreeLineObject cast below relies on this check
			// having passed.
			if (shape.ShapeObject.Type != ShapeObjectTypes.Line)
			{
				throw new ArgumentException("Shapeobject is not of type line.");
			}

			lineProperty = new LinePropertyAutomation(((FreeLineObject)shape.ShapeObject).LineProperty);
		}

		/// <summary>
		/// Marks the line property wrapper invalid before the base disables this shape, so an
		/// IMALineProperty handed out earlier through Line is invalidated together with its owner.
		/// </summary>
		protected override void DisableElement()
		{
			lineProperty.IsValid = false;

			base.DisableElement();
		}

		#region IShapeLineInternal Members

		public ILinePropertyInternal Line
		{
			get { return lineProperty; }
		}

		/// <summary>
		/// Translates the integer ZOrder stored on the FreeLineObject to and from the enum: 1 Back,
		/// 2 BackCenter, 3 FrontCenter, 4 Front. Unlike the IMAShapeLine members, it does no thread
		/// redirection or IsValid check.
		/// </summary>
		public ZOrderTypesInternal ZOrder
		{
			get
			{
				switch (((FreeLineObject)this.EncapsulatedObject.ShapeObject).ZOrder)
				{
					case 1:
						return ZOrderTypesInternal.Back;

					case 2:
						return ZOrderTypesInternal.BackCenter;

					case 3:
						return ZOrderTypesInternal.FrontCenter;

					case 4:
						return ZOrderTypesInternal.Front;

					// Any stored value outside 1 to 4, such as 0 or 7, is read as Back. Writing
					// Back afterwards stores 1, so such a value does not survive a read-write
					// round trip.
					default:
						return ZOrderTypesInternal.Back;
				}
			}
			set
			{
				int zOrder;
				switch (value)
				{
					case ZOrderTypesInternal.Back:
						zOrder = 1;
						break;

					case ZOrderTypesInternal.BackCenter:
						zOrder = 2;
						break;

					case ZOrderTypesInternal.FrontCenter:
						zOrder = 3;
						break;

					case ZOrderTypesInternal.Front:
						zOrder = 4;
						break;

					// An enum value outside the four known members throws before anything is
					// written, so the stored ZOrder stays unchanged.
					default:
						throw new ArgumentOutOfRangeException();
				}
				((FreeLineObject)this.EncapsulatedObject.ShapeObject).ZOrder = zOrder;
			}
		}

		#endregion

		#region IBaseAliasElementInternal Members

		/// <inheritdoc/>
		bool IMAShapeLine.AddAlias(string PropertyName)
		{
			// Same redirect-then-validate pattern as the properties below; the property name is
			// passed unchanged to the IBaseAliasElementInternal implementation, whose result is
			// returned.
			if (this.m_STAInvoker.InvokeRequired)
			{
				// The delegate re-enters through the IMAShapeLine cast, so the redirected call
				// repeats the InvokeRequired test and reaches the AutomationFlag scope and IsValid
				// check below.
				STAInvoker.STACallWrapper<bool, string> boolCallWrapper = new STAInvoker.STACallWrapper<bool, string>(
					delegate
					{ return ((IMAShapeLine)this).AddAlias(PropertyName); });
				return m_STAInvoker.Call(boolCallWrapper, PropertyName);
			}

			// The flag is disposed on every exit from the block, including the COMException for an
			// invalidated shape.
			using (AutomationFlag flag = new AutomationFlag(true))
			{
				if (this.IsValid)
				{
					return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				else
				{
					throw new System.Runtime.InteropServices.COMException("Object is invalid.");
				}
			}
		}
		#endregion

		#region IMAShapeLine Members

		/// <summary>
		/// Description, ID and Name are read and written through IBaseShapeInternal. Their setters
		/// use the void wrapper and pass the new value to Call as an argument.
		/// </summary>
		string IMAShapeLine.Description
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> doubleCallWrapper = new STAInvoker.STACallWrapper<string>(
						delegate
						{ return ((IMAShapeLine)this).Description; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IBaseShapeInternal)this).Description;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<string> doubleCallWrapper = new STAInvoker.STACallWrapperVoid<string>(
						delegate
						{ ((IMAShapeLine)this).Description = value; });
					m_STAInvoker.Call(doubleCallWrapper, value);
				}
				else
				{
					// The else keeps the direct write from also running after a redirected call
					// has already applied the value.
					using (AutomationFlag flag = new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							((IBaseShapeInternal)this).Description = value;
						}
						else
						{
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
						}
					}
				}
			}
		}

		int IMAShapeLine.ID
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<int> intCallWrapper = new STAInvoker.STACallWrapper<int>(
						delegate
						{ return ((IMAShapeLine)this).ID; });
					return m_STAInvoker.Call(intCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IBaseShapeInternal)this).ID;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<int> intCallWrapper = new STAInvoker.STACallWrapperVoid<int>(
						delegate
						{ ((IMAShapeLine)this).ID = value; });
					m_STAInvoker.Call(intCallWrapper, value);
				}
				else
				{
					using (AutomationFlag flag = new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							((IBaseShapeInternal)this).ID = value;
						}
						else
						{
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the lineProperty instance created in the constructor, cast to the public
		/// interface, so repeated reads give the same object.
		/// </summary>
		torneTec.ModelDesk.RoadGenerator.Automation.IMALineProperty IMAShapeLine.Line
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMALineProperty> iMALinePropertyCallWrapper = new STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMALineProperty>(
						delegate
						{ return ((IMAShapeLine)this).Line; });
					return m_STAInvoker.Call(iMALinePropertyCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return (torneTec.ModelDesk.RoadGenerator.Automation.IMALineProperty)((IShapeLineInternal)this).Line;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		string IMAShapeLine.Name
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> doubleCallWrapper = new STAInvoker.STACallWrapper<string>(
						delegate
						{ return ((IMAShapeLine)this).Name; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IBaseShapeInternal)this).Name;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<string> doubleCallWrapper = new STAInvoker.STACallWrapperVoid<string>(
						delegate
						{ ((IMAShapeLine)this).Name = value; });
					m_STAInvoker.Call(doubleCallWrapper, value);
				}
				else
				{
					using (AutomationFlag flag = new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							((IBaseShapeInternal)this).Name = value;
						}
						else
						{
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
						}
					}
				}
			}
		}

		/// <summary>
		/// The node collection comes from the IBaseShapeInternal implementation and is handed out
		/// under the public IMANodes interface through an explicit cast.
		/// </summary>
		torneTec.ModelDesk.RoadGenerator.Automation.IMANodes IMAShapeLine.Nodes
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMANodes> iMANodesCallWrapper = new STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMANodes>(
						delegate
						{ return ((IMAShapeLine)this).Nodes; });
					return m_STAInvoker.Call(iMANodesCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return (torneTec.ModelDesk.RoadGenerator.Automation.IMANodes)((IBaseShapeInternal)this).Nodes;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		/// <summary>
		/// Read-only and typed as object, so COM clients receive whatever
		/// IBaseShapeInternal.Position returns.
		/// </summary>
		object IMAShapeLine.Position
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<object> doubleCallWrapper = new STAInvoker.STACallWrapper<object>(
						delegate
						{ return ((IMAShapeLine)this).Position; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IBaseShapeInternal)this).Position;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		ShapeTypesInternal IMAShapeLine.Type
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<ShapeTypesInternal> doubleCallWrapper = new STAInvoker.STACallWrapper<ShapeTypesInternal>(
						delegate
						{ return ((IMAShapeLine)this).Type; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IBaseShapeInternal)this).Type;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

		/// <summary>
		/// Public counterpart of the internal ZOrder above: it adds the redirection and the IsValid
		/// check, then relies on that property for the 1 to 4 mapping. An unknown enum value set
		/// here therefore surfaces as ArgumentOutOfRangeException.
		/// </summary>
		ZOrderTypesInternal IMAShapeLine.ZOrder
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<ZOrderTypesInternal> doubleCallWrapper = new STAInvoker.STACallWrapper<ZOrderTypesInternal>(
						delegate
						{ return ((IMAShapeLine)this).ZOrder; });
					return m_STAInvoker.Call(doubleCallWrapper);
				}

				using (AutomationFlag flag = new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((IShapeLineInternal)this).ZOrder;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapperVoid<ZOrderTypesInternal> doubleCallWrapper = new STAInvoker.STACallWrapperVoid<ZOrderTypesInternal>(
						delegate
						{ ((IMAShapeLine)this).ZOrder = value; });
					m_STAInvoker.Call(doubleCallWrapper, value);
				}
				else
				{
					using (AutomationFlag flag = new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							((IShapeLineInternal)this).ZOrder = value;
						}
						else
						{
							throw new System.Runtime.InteropServices.COMException("Object is invalid.");
						}
					}
				}
			}
		}
		#endregion
	}
}
