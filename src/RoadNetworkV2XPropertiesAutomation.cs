/*
 * Exposes the country code and region ID of a road network to COM automation clients by wrapping
 * an IRoadNetwork. Each explicit interface member first asks m_STAInvoker whether the call must be
 * handed off. If so, it passes a lambda that re-enters the same member. Otherwise it checks
 * IsValid inside an AutomationFlag scope and forwards to the public property, which reads or
 * writes the wrapped network. The public setters write the value and then read it back, so a value
 * the network does not keep as given surfaces as an exception.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.Shared.Automation;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMARoadNetworkV2XProperties))]
	public class RoadNetworkV2XPropertiesAutomation : AliasElement, IMARoadNetworkV2XProperties, IRoadNetworkV2XPropertiesInternal
	{
		#region IMARoadNetworkV2XProperties Members

		[DataPropertyName("CountryCode")]
		public string CountryCode
		{
			get
			{
				return this.encapsulatedObject.CountryCode;
			}

			set
			{
				this.encapsulatedObject.CountryCode = value;
				// The write has already happened at this point. Reading the value back catches one
				// the network did not store as given; for example, setting 5 and then reading 0
				// throws here.
				if (value != this.encapsulatedObject.CountryCode)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		[DataPropertyName("RegionID")]
		public int RegionID
		{
			get
			{
				return this.encapsulatedObject.RegionID;
			}

			set
			{
				this.encapsulatedObject.RegionID = value;
				// Same read-back check as CountryCode. The network keeps whatever it stored even
				// when this throws.
				if (value != this.encapsulatedObject.RegionID)
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		#endregion

		#region IMARoadNetworkV2XProperties Members

		string IMARoadNetworkV2XProperties.CountryCode
		{
			get
			{
				// On hand-off, the lambda calls this same interface member again through
				// m_STAInvoker and returns its result.
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IMARoadNetworkV2XProperties)this).CountryCode));
				}
				// The flag object is scoped by using, so it is disposed on return and also when
				// the COMException below is thrown.
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.CountryCode;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// The setter hand-off mirrors the getter and passes value through as the
					// lambda argument.
					m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IMARoadNetworkV2XProperties)this).CountryCode = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.CountryCode = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		int IMARoadNetworkV2XProperties.RegionID
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IMARoadNetworkV2XProperties)this).RegionID));
				}
				using (new AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return this.RegionID;
					}
					throw new COMException("Object is invalid.");
				}
			}

			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<int>(new STAInvoker.STACallWrapperVoid<int>(v => ((IMARoadNetworkV2XProperties)this).RegionID = v), value);
				}
				else
				{
					using (new AutomationFlag(true))
					{
						if (this.IsValid)
						{
							this.RegionID = value;
						}
						else
						{
							throw new COMException("Object is invalid.");
						}
					}
				}
			}
		}

		bool IMARoadNetworkV2XProperties.AddAlias(string PropertyName)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				return m_STAInvoker.Call<bool, string>(new STAInvoker.STACallWrapper<bool, string>(p => ((IMARoadNetworkV2XProperties)this).AddAlias(p)), PropertyName);
			}
			using (new AutomationFlag(true))
			{
				if (this.IsValid)
				{
					// Forwards to the alias logic reached through the internal alias interface,
					// not to this explicit member, so the call does not recurse.
					return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
				}
				throw new COMException("Object is invalid.");
			}
		}

		#endregion

		/// <summary>
		/// This is null after DisableElement, and the public properties dereference it without a
		/// check. Only the IsValid tests in the explicit members guard those paths.
		/// </summary>
		private IRoadNetwork encapsulatedObject;
		STAInvoker m_STAInvoker = new STAInvoker();

		/// <summary>
		/// The base constructor receives roadNetwork before the null check below runs.
		/// </summary>
		public RoadNetworkV2XPropertiesAutomation(IRoadNetwork roadNetwork)
			: base(roadNetwork)
		{
			if (roadNetwork == null)
			{
				throw new ArgumentNullException("roadNetwork");
			}
			this.encapsulatedObject = roadNetwork;
		}

		protected override void DisableElement()
		{
			this.encapsulatedObject = null;
			base.DisableElement();
		}
	}
}
