using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	/// <summary>
	/// Automation object of a node.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMARoadNode))]
	public class RoadNodeAutomation : NodeBase, IMARoadNode, IRoadNodeInternal
	{
		/// <summary>
		/// Delegate for the ChangeType event.
		/// </summary>
		/// <param name="sender">Sender. Not used yet.</param>
		/// <param name="e">Event arguments.</param>
		public delegate void ChangeTypeEventHandler(object sender, ChangeRoadSectionTypeEventArgs e);
		/// <summary>
		/// Occurs when the type of the road section during change.
		/// </summary>
		public event ChangeTypeEventHandler ChangeType;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="node">IRoadNode instance containing the actual data.</param>
		public RoadNodeAutomation(RoadNode node) : base(node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}

		}

		#region IMARoadNode Members

		/// <summary>
		/// The data property names stay "X" and "Y" while the members are called S and D, so
		/// aliases and stored data keep using X and Y.
		/// </summary>
		[DataPropertyName("X")]
		/// <summary>
		/// Gets or sets the S coordinate of the node.
		/// </summary>
		/// <remarks>
		/// In case this node is the connector for two segments, the S defines the position between both segments.
		/// </remarks>
		public double S
		{
			get
			{
				return ((RoadNode)this.EncapsulatedObject).RelativePosition.X;
			}

			// The relative position is written and read back; a difference larger than the general
			// minimal double value means the road node did not accept the value, and the setter
			// throws.
			set
			{
				((RoadNode)this.EncapsulatedObject).RelativePosition.X = value;
				// Example: writing 10.0 and reading back 9.5 gives a difference of 0.5, which
				// throws unless the minimal double value is at least 0.5.
				if (Math.Abs(((RoadNode)this.EncapsulatedObject).RelativePosition.X - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		[DataPropertyName("Y")]
		/// <summary>
		/// Gets or sets the D coordinate of the node.
		/// </summary>
		public double D
		{
			get
			{
				return ((RoadNode)this.EncapsulatedObject).RelativePosition.Y;
			}
			set
			{
				((RoadNode)this.EncapsulatedObject).RelativePosition.Y = value;
				if (Math.Abs(((RoadNode)this.EncapsulatedObject).RelativePosition.Y - value) > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Gets or sets the section type of the node.
		/// </summary>
		public RoadSectionTypesInternal SectionType
		{
			get
			{
				// Any section type other than NoArc is reported as Arc.
				if (((RoadNode)this.EncapsulatedObject).SectionType == RoadSectionTypes.NoArc)
				{
					return RoadSectionTypesInternal.NoArc;
				}
				else
				{
					return RoadSectionTypesInternal.Arc;
				}
			}
			// Setting the type does not write to the node; it only raises ChangeType, so the
			// change takes effect only if a handler applies it.
			set
			{
				// Assigning the current type raises no event.
				if (SectionType != value)
				{
					RoadSectionTypes type;
					if (value == RoadSectionTypesInternal.Arc)
					{
						type = RoadSectionTypes.Arc;
					}
					else
					{
						// Values other than Arc and NoArc are refused before any event is raised.
						if (value != RoadSectionTypesInternal.NoArc)
						{
							throw new ArgumentOutOfRangeException();
						}
						type = RoadSectionTypes.NoArc;
					}
					// With no handler attached the new type is dropped without an error.
					if (this.ChangeType != null)
					{
						this.ChangeType(this, new ChangeRoadSectionTypeEventArgs() { Type = type });
					}
				}
			}
		}
		
		/// <summary>
		/// Adds an alias to a node property.
		/// </summary>
		/// <param name="PropertyName">The name of the node property for which the alias is to be added.</param>
		/// <returns>TRUE if the alias has been successfully added.</returns>
		/// <remarks>
		/// This also considers the relative position of a node.
		/// </remarks>
		public override bool AddAlias(string PropertyName)
		{
			// S and D live on the relative position object rather than on the node itself, so
			// their aliases are added against that object; the names are compared
			// case-sensitively.
			if (PropertyName.Equals("S") || PropertyName.Equals("D"))
			{
				return this.AddAlias(PropertyName, ((RoadNode)this.EncapsulatedObject).RelativePosition);
			}
			else
			{
				return this.AddAlias(PropertyName, this.EncapsulatedObject);
			}
		}
		#endregion

		#region IMARoadNode Members

		double IMARoadNode.S
		{
			get
			{
				// Calls from another thread are re-entered through the invoker so the node is only
				// read on the main thread.
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMARoadNode)this).S));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.S;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// The value is passed on to the invoker and the same interface setter runs
					// again on the main thread, where the validity check applies.
					m_STAInvoker.Call<double>(new STAInvoker.STACallWrapperVoid<double>(v => ((IMARoadNode)this).S = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.S = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		double IMARoadNode.D
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IMARoadNode)this).D));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.D;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<double>(new STAInvoker.STACallWrapperVoid<double>(v => ((IMARoadNode)this).D = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.D = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		RoadSectionTypesInternal IMARoadNode.SectionType
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<RoadSectionTypesInternal>(new STAInvoker.STACallWrapper<RoadSectionTypesInternal>(() => ((IMARoadNode)this).SectionType));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.SectionType;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				// Marshalled like S and D; on the main thread the section type setter may raise
				// ChangeType synchronously.
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<RoadSectionTypesInternal>(new STAInvoker.STACallWrapperVoid<RoadSectionTypesInternal>(v => ((IMARoadNode)this).SectionType = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.SectionType = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		
		/// <summary>
		/// Alias requests from COM go through the internal alias interface, which reaches the
		/// override that handles S and D.
		/// </summary>
		bool IMARoadNode.AddAlias(string PropertyName)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				return m_STAInvoker.Call<bool, string>(new STAInvoker.STACallWrapper<bool, string>(p => ((IMARoadNode)this).AddAlias(p)), PropertyName);
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid)
				{
					return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				throw new COMException("Object is invalid.");
			}
		}
		#endregion

		STAInvoker m_STAInvoker = new STAInvoker();
	}
}
