/*
 * Presents one traffic object type from the scenario data to COM clients as a read-only set of
 * properties. The public properties read straight from the wrapped ITrafficObject, renaming some
 * fields (Description as Comment, DAEPath as Geometry, SimulationID as TypeId) and trimming the
 * path for RelativePath. Each explicit IMATrafficObjectType member is a COM entry point that
 * marshals through the STA invoker when required. Then, inside an automation flag scope, it checks
 * IsValid and either returns the public property or throws a COMException. No setters exist, so
 * nothing here writes to the wrapped object.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IMATrafficObjectType))]
	[ComVisible(true)]
	public class TrafficObjectTypeAutomation : ValidElement, IMATrafficObjectType, ITrafficObjectTypeInternal
	{
		/// <summary>
		/// This field is assigned only in the constructor, which does not check for null, and is
		/// cleared by DisableElement.
		/// </summary>
		private ITrafficObject encapsulatedObject;

		private STAInvoker m_STAInvoker = new STAInvoker();

		public string Comment
		{
			get
			{
				return encapsulatedObject.Description;
			}
		}

		public string Geometry
		{
			get
			{
				return encapsulatedObject.DAEPath;
			}
		}

		[DataPropertyName("Name")]
		public string Name
		{
			get
			{
				return encapsulatedObject.Name;
			}
		}

		public double Orientation
		{
			get
			{
				return encapsulatedObject.Orientation;
			}
		}

		public string RelativePath
		{
			get
			{
				// As many leading characters are removed as the prefix "Objects" plus the
				// separator holds, without checking that they match. With a backslash separator
				// the prefix is 8 characters, so "Objects\Trees\Oak" becomes "Trees\Oak". A path
				// shorter than the prefix makes Substring throw ArgumentOutOfRangeException.
				string text = "Objects" + Path.DirectorySeparatorChar;
				return encapsulatedObject.Path.Substring(text.Length);
			}
		}

		public int TypeId
		{
			get
			{
				return encapsulatedObject.SimulationID;
			}
		}

		public bool IsDynamic
		{
			get
			{
				return encapsulatedObject.Dynamic;
			}
		}

		public TrafficObjectTypeAutomation(ITrafficObject trafficObject)
		{
			encapsulatedObject = trafficObject;
		}

		protected override void DisableElement()
		{
			// Drops the wrapped reference, after which reading the public properties directly
			// throws NullReferenceException; the COM members check IsValid before reading them.
			encapsulatedObject = null;
		}

		string IMATrafficObjectType.Comment
		{
			get
			{
				// Every COM member here follows one pattern: off the invoker's thread it re-enters
				// itself through m_STAInvoker.Call; otherwise it sets the automation flag and
				// returns the matching public property only while IsValid holds.
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> method = () => ((IMATrafficObjectType)this).Comment;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return Comment;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		string IMATrafficObjectType.Geometry
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> method = () => ((IMATrafficObjectType)this).Geometry;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return Geometry;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		bool IMATrafficObjectType.IsDynamic
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<bool> method = () => ((IMATrafficObjectType)this).IsDynamic;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return IsDynamic;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		string IMATrafficObjectType.Name
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> method = () => ((IMATrafficObjectType)this).Name;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return Name;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		double IMATrafficObjectType.Orientation
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<double> method = () => ((IMATrafficObjectType)this).Orientation;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return Orientation;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		string IMATrafficObjectType.RelativePath
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> method = () => ((IMATrafficObjectType)this).RelativePath;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return RelativePath;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}

		int IMATrafficObjectType.TypeId
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<int> method = () => ((IMATrafficObjectType)this).TypeId;
					return m_STAInvoker.Call(method);
				}
				using (new AutomationFlag(enable: true))
				{
					if (IsValid)
					{
						return TypeId;
					}
					throw new COMException("Object is invalid.");
				}
			}
		}
	}
}
