/*
 * Exposes a road position marker to COM automation clients, together with a reference-point
 * wrapper that is built once over the same marker. The explicit interface members hand the call to
 * m_STAInvoker when it reports InvokeRequired, passing a lambda that re-enters the same member.
 * Otherwise they check IsValid inside an AutomationFlag scope and forward to the class's own
 * properties. Description, ID and Name come from the base class, while Position returns the stored
 * wrapper. Disabling the marker also sets that wrapper's IsValid to false, so a reference point
 * handed out earlier is flagged invalid together with its marker.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{

	/// <summary>
	/// Automation object for road position markers.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMARoadPositionMarker))]
	public class RoadPositionMarkerAutomation : PositionMarkerBase, IMARoadPositionMarker, IRoadPositionMarkerInternal
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="marker">IRoadPositionMarker instance containing the actual data.</param>
		public RoadPositionMarkerAutomation(RoadPositionMarker marker) : base(marker)
		{
			// The base constructor has already received marker by the time this check runs.
			if (marker == null)
			{
				throw new ArgumentNullException("marker");
			}
			// The wrapper is built over the same marker object. It is created once here and
			// returned by every later Position call.
			this.point = new RoadReferencePointBasicAutomation(marker);
		}

		/// <summary>
		/// Disables the object.
		/// </summary>
		/// <remarks>
		/// This also works for the pointer of the object.
		/// </remarks>
		protected override void DisableElement()
		{
			// Invalidates the shared reference point before the base disable, so clients that
			// obtained it from Position see it flagged invalid as well as this marker.
			this.point.IsValid = false;
			base.DisableElement();
		}

		#region IMARoadPositionMarker Members

		/// <summary>
		/// Set in the constructor and never replaced, so every Position call returns the same
		/// object.
		/// </summary>
		private RoadReferencePointBasicAutomation point;

		/// <summary>
		/// Gets the road reference point of the RoadPositionMarker.
		/// </summary>
		public IRoadReferencePointBasicInternal Position
		{
			get
			{
				return this.point;
			}
		}

		#endregion

		#region IMARoadPositionMarker Members

		/// <summary>
		/// Description, ID and Name are not declared in this class, so this.Description and the
		/// others resolve to inherited properties. All three follow the same hand-off and IsValid
		/// pattern.
		/// </summary>
		string IMARoadPositionMarker.Description
		{
			get
			{
				// On hand-off, the lambda re-enters this same interface member through
				// m_STAInvoker, and its result is returned.
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IMARoadPositionMarker)this).Description));
				}
				// Disposed by using on every exit, including the COMException path.
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.Description;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IMARoadPositionMarker)this).Description = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.Description = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		int IMARoadPositionMarker.ID
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IMARoadPositionMarker)this).ID));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.ID;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<int>(new STAInvoker.STACallWrapperVoid<int>(v => ((IMARoadPositionMarker)this).ID = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.ID = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		string IMARoadPositionMarker.Name
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IMARoadPositionMarker)this).Name));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.Name;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IMARoadPositionMarker)this).Name = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.Name = value;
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
		/// No setter is declared, so COM clients can read the point but cannot assign a different
		/// one.
		/// </summary>
		IMARoadReferencePointBasic IMARoadPositionMarker.Position
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<IMARoadReferencePointBasic>(new STAInvoker.STACallWrapper<IMARoadReferencePointBasic>(() => ((IMARoadPositionMarker)this).Position));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						// The stored point is typed as the internal interface. This cast needs the
						// wrapper to also implement the COM interface, otherwise it throws
						// InvalidCastException.
						return (IMARoadReferencePointBasic)this.Position;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		bool IMARoadPositionMarker.AddAlias(string PropertyName)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				return m_STAInvoker.Call<bool, string>(new STAInvoker.STACallWrapper<bool, string>(p => ((IMARoadPositionMarker)this).AddAlias(p)), PropertyName);
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid)
				{
					// Goes through the internal alias interface rather than this explicit member,
					// so the call does not loop back here.
					return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				throw new COMException("Object is invalid.");
			}
		}

		#endregion

		/// <summary>
		/// Each marker instance creates and owns its own invoker when the object is constructed.
		/// </summary>
		STAInvoker m_STAInvoker = new STAInvoker();
	}
}
