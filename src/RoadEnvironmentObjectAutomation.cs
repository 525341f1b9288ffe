/*
 * Exposes a road object to COM automation clients through IMARoadEnvironmentObject, wrapping the
 * RoadObject given to the constructor. Each explicit interface member first asks the per-instance
 * STAInvoker whether the call must be handed over and, if so, re-issues itself through it.
 * Otherwise it holds an AutomationFlag, checks IsValid, and forwards to an internal interface,
 * throwing COMException "Object is invalid." when the object has been disabled. The public members
 * read and write the wrapped RoadObject, and the LaneMapping setter turns scalars, one-dimensional
 * arrays and two-dimensional arrays into an int array without duplicates. A reference point object
 * built from the same RoadObject is invalidated together with this object in DisableElement.
 */
using torneTec.Common.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM, so clients reach this
    /// object only through its interfaces, with IMARoadEnvironmentObject named as the default one.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject))]
    public class RoadEnvironmentObjectAutomation : EnvironmentObjectAutomation, 
        torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject,
        torneTec.ModelDesk.RoadGenerator.Automation.Internal.IRoadEnvironmentObjectInternal
    {
        /// <summary>
        /// Built in the constructor from the same RoadObject as this wrapper, returned by Position,
        /// and marked invalid in DisableElement so that a reference point already handed out stops
        /// working when this object does.
        /// </summary>
        private RoadEnvironmentObjectReferencePointAutomation referencePoint;
        /// <summary>
        /// One invoker per instance; every explicit interface member checks its InvokeRequired
        /// before touching the wrapped object.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region IMARoadEnvironmentObject
        /// <summary>
        /// Every explicit member below follows this pattern: hand the call to the invoker if
        /// required, otherwise check validity under an AutomationFlag and forward to an internal
        /// interface.
        /// </summary>
        string torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.Description
        {
            get
            {
                // The lambda re-enters this same explicit getter, so when the invoker runs it, the
                // flag and validity check below run inside that call rather than on the caller's
                // side.
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).Description);
                    return m_STAInvoker.Call<string>(delegatedCall);
                }
                // The flag is created with true and disposed on every exit from the block,
                // including when the COMException is thrown.
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    // IsValid becomes false once the element is disabled, and from then on every
                    // explicit member fails in the same way.
                    if (this.IsValid)
                    {
                        // Description itself lives behind IEnvironmentObjectInternal; this layer
                        // adds only the thread hand-off and the validity guard.
                        return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).Description;
                    }
                    else
                    {
                        // Automation clients receive an invalid object as a COM error rather than
                        // as a .NET exception type.
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                // The setter passes value through the invoker as the delegate's argument, and the
                // lambda assigns it back through this same explicit setter.
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).Description = v);
                    m_STAInvoker.Call<string>(delegatedCall, value);
                    // Without this return, the assignment would run a second time below, on the
                    // caller's side, after the invoker has already performed it.
                    return;
                }
                // The setter keeps the same order as the getter: the flag is taken before IsValid
                // is checked.
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).Description = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Description, LaneMapping is forwarded to IRoadEnvironmentObjectInternal; it is
        /// typed object so that COM clients can pass either a scalar or an array.
        /// </summary>
        object torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.LaneMapping
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Any value produced by the lane mapping logic, including an object array,
                    // passes back through the invoker unchanged as object.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<object> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<object>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).LaneMapping);
                    return m_STAInvoker.Call<object>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The public LaneMapping getter further down returns the lanes as a newly
                        // built object array.
                        return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IRoadEnvironmentObjectInternal)this).LaneMapping;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Format errors thrown by the LaneMapping conversion reach the client through
                    // this path, whether the invoker runs the call or it runs directly.
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<object> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<object>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).LaneMapping = v);
                    m_STAInvoker.Call<object>(delegatedCall, value);
                    return;
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IRoadEnvironmentObjectInternal)this).LaneMapping = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This is a plain flag forwarded to the road internal interface; the public
        /// LaneMappingEnabled below maps it onto the RoadObject's UseLaneMapping.
        /// </summary>
        bool torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.LaneMappingEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).LaneMappingEnabled);
                    return m_STAInvoker.Call<bool>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IRoadEnvironmentObjectInternal)this).LaneMappingEnabled;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<bool>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).LaneMappingEnabled = v);
                    m_STAInvoker.Call<bool>(delegatedCall, value);
                    return;
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IRoadEnvironmentObjectInternal)this).LaneMappingEnabled = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

		/// <summary>
		/// Name follows the same pattern and is forwarded to IEnvironmentObjectInternal.
		/// </summary>
		string torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.Name
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					torneTec.Common.Automation.STAInvoker.STACallWrapper<string> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<string>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).Name);
					return m_STAInvoker.Call<string>(delegatedCall);
				}
				using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
				{
					if (this.IsValid)
					{
						return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).Name;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).Name = v);
					m_STAInvoker.Call<string>(delegatedCall, value);
					return;
				}
				using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
				{
					if (this.IsValid)
					{
						((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).Name = value;
					}
					else
					{
						throw new System.Runtime.InteropServices.COMException("Object is invalid.");
					}
				}
			}
		}

        /// <summary>
        /// ObjectID is readable and writable here; any check on the assigned value is left to
        /// IEnvironmentObjectInternal.
        /// </summary>
        int torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.ObjectID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<int>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).ObjectID);
                    return m_STAInvoker.Call<int>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).ObjectID;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).ObjectID = v);
                    m_STAInvoker.Call<int>(delegatedCall, value);
                    return;
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).ObjectID = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// ParentID is forwarded to IEnvironmentObjectInternal in the same way as ObjectID.
        /// </summary>
        int torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.ParentID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<int>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).ParentID);
                    return m_STAInvoker.Call<int>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).ParentID;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).ParentID = v);
                    m_STAInvoker.Call<int>(delegatedCall, value);
                    return;
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).ParentID = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Read-only: there is no setter, so clients change the position through the returned
        /// reference point object rather than by replacing it.
        /// </summary>
        torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointAdvanced torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.Position
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointAdvanced> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointAdvanced>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).Position);
                    return m_STAInvoker.Call<torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointAdvanced>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        // The internal reference point is cast to the advanced automation
                        // interface; the public Position below returns the referencePoint field.
                        return (torneTec.ModelDesk.RoadGenerator.Automation.IMARoadReferencePointAdvanced)((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IRoadEnvironmentObjectInternal)this).Position;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// StreamID is readable and writable and is forwarded to IEnvironmentObjectInternal.
        /// </summary>
        int torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.StreamID
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<int> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<int>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).StreamID);
                    return m_STAInvoker.Call<int>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).StreamID;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<int>(v => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).StreamID = v);
                    m_STAInvoker.Call<int>(delegatedCall, value);
                    return;
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        ((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).StreamID = value;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Read-only; the internal traffic object type is cast to the automation interface before
        /// it is returned to the client.
        /// </summary>
        torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.TrafficObjectType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType>(() => ((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).TrafficObjectType);
                    return m_STAInvoker.Call<torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType>(delegatedCall);
                }
                using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
                {
                    if (this.IsValid)
                    {
                        return (torneTec.ModelDesk.RoadGenerator.Automation.IMAActiveTrafficObjectType)((torneTec.ModelDesk.RoadGenerator.Automation.Internal.IEnvironmentObjectInternal)this).TrafficObjectType;
                    }
                    else
                    {
                        throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the properties, this is a method, so the wrapper is built from the method group
        /// and the property name goes through the invoker as its argument.
        /// </summary>
        bool torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject.AddAlias(string PropertyName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string> delegatedCall = new torneTec.Common.Automation.STAInvoker.STACallWrapper<bool, string>(((torneTec.ModelDesk.RoadGenerator.Automation.IMARoadEnvironmentObject)this).AddAlias);
                // Call returns a value that must be cast back to bool here.
                return (bool)m_STAInvoker.Call<bool, string>(delegatedCall, PropertyName);
            }
            using (torneTec.Common.Automation.AutomationFlag flag = new Common.Automation.AutomationFlag(true))
            {
                if (this.IsValid)
                {
                    // Alias handling is forwarded to IBaseAliasElementInternal, whose result is
                    // passed back unchanged.
                    return ((torneTec.ModelDesk.Shared.Automation.Internal.IBaseAliasElementInternal)this).AddAlias(PropertyName);
                }
                else
                {
                    throw new System.Runtime.InteropServices.COMException("Object is invalid.");
                }
            }
        }
        #endregion

        /// <summary>
        /// The base class and the reference point wrap the same RoadObject instance, so changes
        /// made through either are seen through both.
        /// </summary>
        public RoadEnvironmentObjectAutomation(ScenarioManagement.ScenarioAccess.Data.Road.RoadObject value) : base(value)
        {
            this.referencePoint = new RoadEnvironmentObjectReferencePointAutomation(value);
        }

        /// <summary>
        /// The reference point is disabled first and then the base element, which marks this object
        /// itself invalid.
        /// </summary>
        protected override void DisableElement()
        {
            this.referencePoint.IsValid = false;
            base.DisableElement();
        }

        /// <summary>
        /// Position always returns the same referencePoint instance for the life of this object and
        /// carries no validity check of its own.
        /// </summary>
        public ModelDesk.RoadGenerator.Automation.Internal.IRoadReferencePointAdvancedInternal Position
        {
            get
            {
                return this.referencePoint;
            }
        }

        /// <summary>
        /// This property has no IsValid check; the guard exists only on the explicit interface
        /// member above.
        /// </summary>
        public bool LaneMappingEnabled
        {
            get
            {
                // The value maps directly onto UseLaneMapping of the wrapped RoadObject.
                return this.EncapsulatedObject.UseLaneMapping;
            }
            set
            {
                this.EncapsulatedObject.UseLaneMapping = value;
            }
        }

        public object LaneMapping
        {
            get
            {
                // Each lane number is boxed into a newly built object array, so changing the
                // returned array does not change the RoadObject.
                return this.EncapsulatedObject.LaneMapping.Cast<object>().ToArray();
            }
            set
            {
                // v stays null unless one of the branches below produces a lane array; a null v at
                // the end means the value was not accepted.
                int[] v = null;
                // A scalar such as 3 or "3" parses and becomes a single lane {3}. An array's
                // ToString gives its type name, for example "System.Int32[]", which never parses,
                // so arrays always take the else branch.
                bool parsed = int.TryParse(value.ToString(), out var parsedInt);
                if (parsed)
                {
                    v = new int[] { parsedInt };
                }
                else
                {
                    // A value that is neither int text nor an array, such as 3.5 or "abc", skips
                    // this block and reaches the final ArgumentException.
                    Type vt = value.GetType();
                    if (vt.IsArray)
                    {
                        // At most one of these two casts succeeds; if neither does, the array is
                        // handled as one-dimensional below.
                        object[,] obj2D = value as object[,];
                        double[,] dbl2D = value as double[,];

                        // Check if we encountered a 2D array passed by a dynamic language (i.e. Python)
                        if (obj2D != null || dbl2D != null)
                        {
                            // When obj2D is null, the null-conditional falls through to dbl2D,
                            // which is then known to be non-null.
                            var rowCount = obj2D?.GetLength(0) ?? dbl2D.GetLength(0);
                            var columnCount = obj2D?.GetLength(1) ?? dbl2D.GetLength(1);
                            var cast2DArray = new List<int>();
                            // Rows are read in order, so a 2x2 input [[1,2],[3,4]] becomes
                            // {1,2,3,4}.
                            for (int row = 0; row < rowCount; row++)
                            {
                                for (int col = 0; col < columnCount; col++)
                                {
                                    // Object elements are converted with ToString and double
                                    // elements with the current culture, so the text matches the
                                    // current-culture double.TryParse on the next line.
                                    var objval = obj2D?[row, col].ToString() ?? dbl2D[row, col].ToString(System.Globalization.CultureInfo.CurrentCulture);
                                    var dblParsed = double.TryParse(objval, out var dblval);
                                    // The remainder is checked in both directions because % keeps
                                    // the sign of the dividend: 2.5 % 1 is 0.5 and -2.5 % 1 is
                                    // -0.5, and both are rejected, while 3.0 % 1 is 0 and 3.0 is
                                    // accepted.
                                    if (dblval % 1 > 0 || dblval % 1 < 0 || !dblParsed)
                                        throw new ArgumentException("Specified value is not of type int[].");
                                    // The double has already been checked to have no fraction, so
                                    // this cast drops nothing; for example 4.0 becomes 4.
                                    cast2DArray.Add((int)dblval);
                                }
                            }
                            // An empty two-dimensional array gives an empty lane array, which is
                            // accepted.
                            v = cast2DArray.ToArray();
                        }
                        else
                        {                            
                            // An int[] is used as it is, while an object[] is converted element by
                            // element.
                            try
                            {
                                // A one-dimensional object array needs every element to be a boxed
                                // int; an unboxing cast of a boxed double or string throws
                                // InvalidCastException, which is reported as ArgumentException. An
                                // int[] is taken as it is; any other array whose element type is
                                // not object fails the cast to object[] with InvalidCastException
                                // as well and gets the same message.
                                v = (value as int[]) ?? ((object[])value).Select(d => (int)d).ToArray();
                            }
                            catch (InvalidCastException)
                            {
                                throw new ArgumentException("Specified value is not of type int[].");
                            }                            
                        }
                    }
                }

                // v is still null here only when the value was not int text and not an array.
                if (v != null)
                {
                    // Duplicates are removed and the first occurrence of each lane is kept in
                    // order, so {2,1,2} becomes {2,1}.
                    v = v.Distinct().ToArray();

                    // The assignment happens before the check below, so a failing check does not
                    // undo it.
                    this.EncapsulatedObject.LaneMapping = v;

                    // The RoadObject is read back, and any requested lane missing from it raises
                    // the error; for example, if {1,7} is assigned and {1} is read back, 7 is left
                    // over. An empty v never throws here.
                    if (v.Except(this.EncapsulatedObject.LaneMapping).Any())
                    {
                        throw new System.ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    // A value that is neither int text nor an array ends here, as do inputs such
                    // as 3.5 or "abc".
                    throw new ArgumentException("Specified value is not of type int[].");
                }
            }
        }
    }
}
