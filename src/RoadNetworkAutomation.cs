/*
 * Exposes a road network to COM automation clients by wrapping a RoadNetwork model object and its
 * roads, routes, junctions, user signals and V2X settings in automation wrappers. Every
 * IMARoadNetwork member follows one gate: it re-issues itself through the per-instance STA invoker
 * when needed, otherwise holds an AutomationFlag, checks IsValid, and forwards to the matching
 * public member. The public members either read and write the model directly, translating between
 * automation and model enums, or raise the CallARoadNetworkMethodHandler event for Download, Save
 * and SaveAs. Export is the exception: it writes OpenDRIVE files itself through an export host
 * adapter, using the file path given to the constructor as the source. Road-editing calls accept
 * either a road wrapper or a road name and resolve it to the model road first.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.ModelDesk.BaseLibraries.CommonUtils;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ModelDesk.RoadGenerator.Plugins.RoadGeneratorPluginHosts;
using torneTec.ModelDesk.Shared.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ModelDesk.BaseLibraries.PluginHost;
using torneTec.ModelDesk.PluginInterfaces.Enums;
using LineInterpretationTypes = torneTec.ModelDesk.RoadGenerator.Automation.Internal.LineInterpretationTypes;
using RoadLineInterpretationTypes = torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces.LineInterpretationTypes;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// This class represents the implementation of IMARoadNetwork
    /// </summary>
    [ComVisible(true), ComDefaultInterface(typeof(IMARoadNetwork)), ClassInterface(ClassInterfaceType.None)]
    public class RoadNetworkAutomation : AliasElement, IMARoadNetwork, IRoadNetworkInternal, IBaseAliasElementInternal
    {
        /// <summary>
        /// Signature of the handler that performs Download, Save and SaveAs. It receives this
        /// wrapper, the requested operation, a target path and an overwrite flag, and returns
        /// success. Download and Save always pass a null path and false; only SaveAs passes real
        /// values.
        /// </summary>
        public delegate bool CallARoadNetworkMethod(object sender, RoadNetworkEventTypes method, string path, bool overwriteExisting);
        /// <summary>
        /// Raising a multicast delegate that returns a value yields the result of the last
        /// subscriber only. With no subscriber, Download and Save return false and SaveAs throws.
        /// </summary>
        public event CallARoadNetworkMethod CallARoadNetworkMethodHandler;

        /// <summary>
        /// Each wrapper owns its own invoker, which every COM-facing member consults before doing
        /// any work.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Created once in the constructor over the network's own collection and never replaced.
        /// The public Junctions property returns this same instance on every call.
        /// </summary>
        private JunctionsAutomation junctionsAutomation;
        private RoadsAutomation roadsAutomation;
        /// <summary>
        /// The wrapped model. DisableElement sets it to null, and every public member below reads
        /// it without a null check.
        /// </summary>
        private RoadNetwork encapsulatedObject;
        private RoutesAutomation routesAutomation;
        private UserSignalsAutomation userSignalsAutomation;
        /// <summary>
        /// Unlike the four collection wrappers, this one is built over the whole network rather
        /// than over one of its collections.
        /// </summary>
        RoadNetworkV2XPropertiesAutomation v2X;
        /// <summary>
        /// Source file handed to the export host in Export. It defaults to an empty string when the
        /// caller gives no path.
        /// </summary>
        string filePath;

        /// <summary>
        /// The constructor of the class
        /// </summary>
        /// <param name="roadNetwork">The RoadNetwork object</param>
        public RoadNetworkAutomation(RoadNetwork roadNetwork, string filePath = "")
            : base(roadNetwork)
        {
            // This guard runs only after the base constructor has already received the argument.
            // It rejects a null network before any child wrapper is built from its collections.
            if (null == roadNetwork)
                throw new ArgumentNullException("roadNetwork");

            this.filePath = filePath;

            this.encapsulatedObject = roadNetwork;
            // The four collection wrappers and the V2X wrapper all hold the network's collections
            // as they are at this moment. DisableElement later invalidates all five together.
            roadsAutomation = new RoadsAutomation(roadNetwork.Roads);
            routesAutomation = new RoutesAutomation(roadNetwork.Routes);
            junctionsAutomation = new JunctionsAutomation(roadNetwork.Junctions);
            userSignalsAutomation = new UserSignalsAutomation(roadNetwork.UserSignals);
            this.v2X = new RoadNetworkV2XPropertiesAutomation(roadNetwork);
        }

        /// <summary>
        /// Builds a fresh RoadNetwork around a single road and then runs the main constructor. A
        /// network created this way is therefore always non-null, and its child wrappers see
        /// whatever that new network contains.
        /// </summary>
        public RoadNetworkAutomation(Road Road, string filePath = "") : this(new RoadNetwork(Road), filePath)
        {
        }

        /// <summary>
        /// Called when this element is disabled. It marks each child wrapper invalid first and then
        /// drops the model reference, so no new wrapper can be handed out that is still tied to the
        /// model.
        /// </summary>
        protected override void DisableElement()
        {
            junctionsAutomation.IsValid = false;
            roadsAutomation.IsValid = false;
            routesAutomation.IsValid = false;
            userSignalsAutomation.IsValid = false;
            this.v2X.IsValid = false;
            // After this line, any public member that reads encapsulatedObject would dereference
            // null. The COM members reach those members only after their IsValid check.
            encapsulatedObject = null;
        }

        /// <summary>
        /// Template for every COM member in this class. If the invoker reports that an invoke is
        /// required, the same member is called again through m_STAInvoker.Call and its result is
        /// returned. Otherwise the work runs inside an AutomationFlag scope: a valid object
        /// forwards to the public IRoadNetworkInternal member, and an invalid one gets a
        /// COMException.
        /// </summary>
        string IMARoadNetwork.Author
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Re-enters this same explicit getter through the invoker rather than calling
                    // the public property directly, so that the re-entered call still passes
                    // through the flag and the validity check.
                    return m_STAInvoker.Call<string>(() => ((IMARoadNetwork)this).Author);
                }
                else
                {
                    // The using block disposes the flag when the scope ends, including when the
                    // COMException below leaves it.
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).Author;
                        }
                        else
                        {
                            // COM callers see this exception as a failure result carrying the
                            // message, rather than a .NET exception type.
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter overload passes the new value to the lambda as its argument, so
                    // it is used on the invoking side instead of being read from the closure.
                    m_STAInvoker.Call<string>(v => ((IMARoadNetwork)this).Author = v, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkInternal)this).Author = value;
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
        /// Read-only for COM clients. The string comes from the public CreationDate property, so
        /// its format follows the current culture's long date pattern.
        /// </summary>
        string IMARoadNetwork.CreationDate
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(() => ((IMARoadNetwork)this).CreationDate);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).CreationDate;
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
        /// Same gate as Author. The value is passed through to the model unchanged, null included.
        /// </summary>
        string IMARoadNetwork.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(() => ((IMARoadNetwork)this).Description);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).Description;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<string>(v => ((IMARoadNetwork)this).Description = v, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkInternal)this).Description = value;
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
        /// The public property translates between this automation enum and the model's
        /// InterpolationTypes. An unknown value given to the setter surfaces to COM as an
        /// ArgumentOutOfRangeException from that property.
        /// </summary>
        HeightProfileInterpolationTypeInternal IMARoadNetwork.HeightProfileInterpolationType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<HeightProfileInterpolationTypeInternal>(() => ((IMARoadNetwork)this).HeightProfileInterpolationType);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).HeightProfileInterpolationType;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<HeightProfileInterpolationTypeInternal>(v => ((IMARoadNetwork)this).HeightProfileInterpolationType = v, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkInternal)this).HeightProfileInterpolationType = value;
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
        /// The public Junctions property is typed as IJunctionsInternal. This explicit cast
        /// succeeds only if the JunctionsAutomation instance also implements IMAJunctions;
        /// otherwise it throws InvalidCastException at runtime.
        /// </summary>
        IMAJunctions IMARoadNetwork.Junctions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<IMAJunctions>(() => ((IMARoadNetwork)this).Junctions);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAJunctions)((IRoadNetworkInternal)this).Junctions;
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
        /// This is the automation-side LineInterpretationTypes, selected by the alias at the top of
        /// the file, not the model enum of the same name.
        /// </summary>
        LineInterpretationTypes IMARoadNetwork.LineInterpretationType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<LineInterpretationTypes>(() => ((IMARoadNetwork)this).LineInterpretationType);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).LineInterpretationType;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<LineInterpretationTypes>(v => ((IMARoadNetwork)this).LineInterpretationType = v, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkInternal)this).LineInterpretationType = value;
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
        /// The mapped model field is LineCurvatureLink. Lx and Ly are the only values accepted in
        /// either direction.
        /// </summary>
        LineLengthCalculationType IMARoadNetwork.LineLengthCalculationType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<LineLengthCalculationType>(() => ((IMARoadNetwork)this).LineLengthCalculationType);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).LineLengthCalculationType;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<LineLengthCalculationType>(v => ((IMARoadNetwork)this).LineLengthCalculationType = v, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkInternal)this).LineLengthCalculationType = value;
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
        /// Returns the single RoadsAutomation created in the constructor, cast to its COM
        /// interface. Repeated reads therefore return the same wrapper.
        /// </summary>
        IMARoads IMARoadNetwork.Roads
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<IMARoads>(() => ((IMARoadNetwork)this).Roads);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMARoads)((IRoadNetworkInternal)this).Roads;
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
        /// Same pattern as Roads, over the routes wrapper built from roadNetwork.Routes.
        /// </summary>
        IMARoutes IMARoadNetwork.Routes
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<IMARoutes>(() => ((IMARoadNetwork)this).Routes);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMARoutes)((IRoadNetworkInternal)this).Routes;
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
        /// The getter can report only LHT or RHT. Any model traffic type other than LHT reads back
        /// as RHT (see the public property).
        /// </summary>
        TrafficTypeInternal IMARoadNetwork.TrafficType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<TrafficTypeInternal>(() => ((IMARoadNetwork)this).TrafficType);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).TrafficType;
                        }
                        else
                        {
                            throw new COMException("Object is invalid.");
                        }
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<TrafficTypeInternal>(v => ((IMARoadNetwork)this).TrafficType = v, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            ((IRoadNetworkInternal)this).TrafficType = value;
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
        /// Returns the user-signals wrapper created in the constructor, cast to IMAUserSignals.
        /// </summary>
        IMAUserSignals IMARoadNetwork.UserSignals
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<IMAUserSignals>(() => ((IMARoadNetwork)this).UserSignals);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMAUserSignals)((IRoadNetworkInternal)this).UserSignals;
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
        /// Returns the V2X wrapper, which holds the whole network rather than a sub-collection.
        /// </summary>
        IMARoadNetworkV2XProperties IMARoadNetwork.V2X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<IMARoadNetworkV2XProperties>(() => ((IMARoadNetwork)this).V2X);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return (IMARoadNetworkV2XProperties)((IRoadNetworkInternal)this).V2X;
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
        /// This method sets/resets the alias name for this object. If the alias name specified is already
        /// in use, an error is thrown. An empty string might be passed to reset the alias name.
        /// </summary>
        /// <param name="PropertyName">The alias name to set.</param>
        /// <returns>eTRUE - on success; eFALSE - if the alias name is already in use.</returns>
        bool IMARoadNetwork.AddAlias(string PropertyName)
        {
            // This class declares no AddAlias member of its own. The interface call is therefore
            // resolved outside this class, most plainly by an implementation inherited from
            // AliasElement.
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, string>(p => ((IMARoadNetwork)this).AddAlias(p), PropertyName);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IBaseAliasElementInternal)this).AddAlias(PropertyName);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The result is whatever the registered handler reports for the Download event, or false
        /// if no handler is attached.
        /// </summary>
        bool IMARoadNetwork.Download()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool>(() => ((IMARoadNetwork)this).Download());
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadNetworkInternal)this).Download();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The invoker overload takes three type arguments for the parameters plus one for the
        /// result. Path, Type and OverwriteExisting are passed to the lambda in that order.
        /// </summary>
        bool IMARoadNetwork.Export(string Path, ExportTypesInternal Type, bool OverwriteExisting)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, string, ExportTypesInternal, bool>((p, t, o) => ((IMARoadNetwork)this).Export(p, t, o), Path, Type, OverwriteExisting);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadNetworkInternal)this).Export(Path, Type, OverwriteExisting);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the handler's result for Save, or false when no handler is attached. This
        /// differs from SaveAs, which throws instead of returning a result.
        /// </summary>
        bool IMARoadNetwork.Save()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool>(() => ((IMARoadNetwork)this).Save());
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadNetworkInternal)this).Save();
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Void on the COM side. Failure is reported only by the exception the public SaveAs
        /// throws, which the flag scope lets pass through to the caller.
        /// </summary>
        void IMARoadNetwork.SaveAs(string FileName, bool OverwriteExisting)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                m_STAInvoker.Call<string, bool>((f, o) => ((IMARoadNetwork)this).SaveAs(f, o), FileName, OverwriteExisting);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        ((IRoadNetworkInternal)this).SaveAs(FileName, OverwriteExisting);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// The lambda parameter is named sValue so that it does not clash with the method's own s
        /// parameter.
        /// </summary>
        bool IMARoadNetwork.SeparateRoadAt(object value, double s, double offset)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, object, double, double>((v, sValue, o) => ((IMARoadNetwork)this).SeparateRoadAt(v, sValue, o), value, s, offset);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadNetworkInternal)this).SeparateRoadAt(value, s, offset);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the road, given as a wrapper or a name, and the length to trim from the road's
        /// end.
        /// </summary>
        bool IMARoadNetwork.TrimRoadFromEnd(object value, double length)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, object, double>((v, l) => ((IMARoadNetwork)this).TrimRoadFromEnd(v, l), value, length);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadNetworkInternal)this).TrimRoadFromEnd(value, length);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of TrimRoadFromEnd for the start of the road.
        /// </summary>
        bool IMARoadNetwork.TrimRoadFromStart(object value, double length)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call<bool, object, double>((v, l) => ((IMARoadNetwork)this).TrimRoadFromStart(v, l), value, length);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return ((IRoadNetworkInternal)this).TrimRoadFromStart(value, length);
                    }
                    else
                    {
                        throw new COMException("Object is invalid.");
                    }
                }
            }
        }

        /// <summary>
        /// This function will start the download task and will return the status after completing taks.
        /// </summary>
        /// <returns>boolean: true if plugin task succeeded; false if otherwise</returns>
        public bool Download()
        {
            // No path and no overwrite flag apply to a download, so null and false are passed to
            // the handler.
            if (CallARoadNetworkMethodHandler != null)
                return CallARoadNetworkMethodHandler(this, RoadNetworkEventTypes.Download, null, false);
            else
                return false;
        }


        /// <summary>
        /// This method exports a road network. The OverwriteExisting flag specifies, whether to replace
        /// the existing file, if the file already exists and the export operation is active.
        /// </summary>
        /// <param name="Path">The file path for the exported file.</param>
        /// <param name="Type">The export type.</param>
        /// <param name="OverwriteExisting">
        ///         true - to replace the existing file with the new one; otherwise - false.
        /// </param>
        /// <returns>eTRUE - on success; eFALSE - if the file already exists and the export operation is active.</returns>
        public bool Export(string Path, ExportTypesInternal Type, bool OverwriteExisting)
        {
            // Only OpenDRIVE export is implemented. Every other export type falls through and
            // returns false without touching the file system.
            if (Type == ExportTypesInternal.OpenDrive)
            {
                // When overwriting is not allowed, a file at either the given path or the path
                // with ".xodr" appended blocks the export. For example, "C:\net" checks both
                // "C:\net" and "C:\net.xodr". The check runs on the path as given, before
                // ValidatePath makes it absolute, so a relative path is checked against the
                // current directory.
                if (!OverwriteExisting)
                {
                    if (System.IO.File.Exists(Path) || System.IO.File.Exists(Path + ".xodr"))
                    {
                        return false;
                    }
                }

                // ValidatePath may rewrite Path, making it absolute and appending ".xodr" when
                // that is not already its extension. The value passed to the export host is that
                // rewritten path.
                if (!ValidatePath(ref Path, string.Empty, ".xodr"))
                {
                    // Unlike the overwrite case above, which returns false, an unusable path is
                    // reported by throwing.
                    throw new System.Exception("Invalid path.");
                }

                // A new export host and adapter are created for every export call. The concrete
                // adapter is used through its PluginExportHostAdapter base type.
                PluginExportHostAdapter exportHost = (PluginExportHostAdapter)new RoadGeneratorExportHostAdapter(new ExportHost());

                // Exports from the constructor's filePath, not from the in-memory network, to the
                // validated target path. With the default empty filePath, the outcome is left to
                // the export host.
                return exportHost.ExportFile(filePath, Path, ModelDesk.PluginInterfaces.Enums.ExportTypes.OpenDrive);
            }

            return false;
        }


        /// <summary>
        /// Returns the wrapper typed as the internal interface. The COM Junctions property casts
        /// this same object to IMAJunctions.
        /// </summary>
        public IJunctionsInternal Junctions
        {
            get
            {
                return this.junctionsAutomation;
            }
        }


        /// <summary>
        /// Read-only for COM clients, and there is no public setter either. The name comes straight
        /// from the model.
        /// </summary>
        string IMARoadNetwork.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(() => ((IMARoadNetwork)this).Name);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        if (IsValid)
                        {
                            return ((IRoadNetworkInternal)this).Name;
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
        /// Returns the same RoadsAutomation instance for the lifetime of this wrapper.
        /// </summary>
        public IRoadsInternal Roads
        {
            get
            {
                return this.roadsAutomation;
            }
        }
        

        public IRoutesInternal Routes
        {
            get
            {
                return this.routesAutomation;
            }
        }

        /// <summary>
        /// This function saves the Road Network
        /// </summary>
        public bool Save()
        {
            // Returns false when no handler is attached, so COM callers get a plain failure result
            // instead of an exception.
            if (CallARoadNetworkMethodHandler != null)
                return CallARoadNetworkMethodHandler(this, RoadNetworkEventTypes.Save, null, false);
            else
                return false;
        }

        /// <summary>
        /// This function saves the Road Network with a different name and path
        /// </summary>
        /// <param name="FileName">The file name and path</param>
        /// <param name="OverwriteExisting">A boolean value specifying if the existing file in the path should be deleted.</param>
        public void SaveAs(string FileName, bool OverwriteExisting)
        {
            // Starts as failure, so a missing handler and a handler that returns false are treated
            // the same way.
            bool Succeeded = false;
            if (CallARoadNetworkMethodHandler != null)
            {
                Succeeded = CallARoadNetworkMethodHandler(this, RoadNetworkEventTypes.SaveAs, FileName, OverwriteExisting);
            }
            if (!Succeeded)
            {
                // A parameterless Exception carries no message, so the caller learns only that
                // SaveAs did not succeed.
                throw new Exception();
            }
        }


        /// <summary>
        /// This method sets the traffic type to road network
        /// </summary>
        [DataPropertyName("TrafficType")]
        public TrafficTypeInternal TrafficType
        {
            get
            {
                // Two-way mapping that is not symmetric. Only LHT maps to LHT, and every other
                // model value, including any value beyond LHT and RHT, is reported as RHT.
                TrafficTypes type = this.encapsulatedObject.TrafficType;
                if (TrafficTypes.LHT != type)
                    return TrafficTypeInternal.RHT;
                return TrafficTypeInternal.LHT;
            }
            set
            {
                // The setter, unlike the getter, accepts only the two named values. Anything else,
                // such as an integer cast to the enum, throws and leaves the model unchanged.
                switch (value)
                {
                    case TrafficTypeInternal.LHT:
                        this.encapsulatedObject.TrafficType = TrafficTypes.LHT;
                        return;
                    case TrafficTypeInternal.RHT:
                        this.encapsulatedObject.TrafficType = TrafficTypes.RHT;
                        return;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public IUserSignalsInternal UserSignals
        {
            get
            {
                return this.userSignalsAutomation;
            }
        }


        /// <summary>
        /// This method sets the multi-layer height profile interpolation type to road network.
        /// Possible values are <see cref="HeightProfileInterpolationTypeInternal"/>
        /// </summary>
        [DataPropertyName("HeightInterpolation")]
        public HeightProfileInterpolationTypeInternal HeightProfileInterpolationType
        {
            // The attribute argument matches the model property the accessors read and write,
            // HeightInterpolation.
            get
            {
                switch (this.encapsulatedObject.HeightInterpolation)
                {
                    case InterpolationTypes.CubicPolynomial:
                        return HeightProfileInterpolationTypeInternal.CubicPolynomial;
                    case InterpolationTypes.Spline:
                        return HeightProfileInterpolationTypeInternal.Spline;
                    case InterpolationTypes.BezierSpline:
                        return HeightProfileInterpolationTypeInternal.BezierSpline;
                    default:
                        // An unmapped model value reads back as BezierSpline, so the getter never
                        // fails.
                        return HeightProfileInterpolationTypeInternal.BezierSpline;
                }
            }
            set
            {
                switch (value)
                {
                    case HeightProfileInterpolationTypeInternal.CubicPolynomial:
                        this.encapsulatedObject.HeightInterpolation = InterpolationTypes.CubicPolynomial;
                        return;
                    case HeightProfileInterpolationTypeInternal.Spline:
                        this.encapsulatedObject.HeightInterpolation = InterpolationTypes.Spline;
                        return;
                    case HeightProfileInterpolationTypeInternal.BezierSpline:
                        this.encapsulatedObject.HeightInterpolation = InterpolationTypes.BezierSpline;
                        return;
                    default:
                        // Out-of-range values are rejected here without changing the model, unlike
                        // the getter, which quietly falls back to BezierSpline.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Returns the V2X wrapper built in the constructor. It is the same instance DisableElement
        /// invalidates.
        /// </summary>
        public IRoadNetworkV2XPropertiesInternal V2X
        {
            get
            {
                return this.v2X;
            }
        }

        /// <summary>
        /// This method sets the line interpretation type to road network.
        /// Possible values are <see cref="LineInterpretationTypes"/>
        /// </summary>
        [DataPropertyName("LineInterpretation")]
        public LineInterpretationTypes LineInterpretationType
        {
            get
            {
                // Maps the model's line interpretation to the automation enum. Any value other
                // than Band or Centered reads back as Band.
                switch (this.encapsulatedObject.LineInterpretation)
                {
                    case RoadLineInterpretationTypes.Band:
                        return LineInterpretationTypes.Band;
                    case RoadLineInterpretationTypes.Centered:
                        return LineInterpretationTypes.Centered;
                    default:
                        return LineInterpretationTypes.Band;
                }
            }
            set
            {
                switch (value)
                {
                    case LineInterpretationTypes.Band:
                        this.encapsulatedObject.LineInterpretation = RoadLineInterpretationTypes.Band;
                        return;
                    case LineInterpretationTypes.Centered:
                        this.encapsulatedObject.LineInterpretation = RoadLineInterpretationTypes.Centered;
                        return;
                    default:
                        // The setter accepts only Band or Centered and leaves the model unchanged
                        // for any other value.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// This method sets the line length calculation type to road network.
        /// Possible values are <see cref="LineLengthCalculationType"/>
        /// </summary>
        [DataPropertyName("LineCurvatureLink")]
        public LineLengthCalculationType LineLengthCalculationType
        {
            get
            {
                // Translates the model's LineCurvatureLink. Any value other than Lx or Ly reads
                // back as Lx.
                switch (this.encapsulatedObject.LineCurvatureLink)
                {
                    case LineCurvatureLinkTypes.Lx:
                        return LineLengthCalculationType.Lx;
                    case LineCurvatureLinkTypes.Ly:
                        return LineLengthCalculationType.Ly;
                    default:
                        return LineLengthCalculationType.Lx;
                }
            }
            set
            {
                switch (value)
                {
                    case LineLengthCalculationType.Lx:
                        this.encapsulatedObject.LineCurvatureLink = LineCurvatureLinkTypes.Lx;
                        return;
                    case LineLengthCalculationType.Ly:
                        this.encapsulatedObject.LineCurvatureLink = LineCurvatureLinkTypes.Ly;
                        return;
                    default:
                        // Only Lx and Ly can be written. Any other value throws before the model
                        // is touched.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// This method separates the given road at the given s value
        /// </summary>
        /// <param name="value">Road element object to be splitted. This also supports string value representing name of the road element object.</param>
        /// <param name="s">s value at which the road is to be splitted</param>
        /// <param name="offset">The actual lateral value along the y-axis which can be used to separate the road instead of s</param>
        public bool SeparateRoadAt(object value, double s, double offset)
        {
            // Resolves the first argument to a model road. A null value, an unknown name or an
            // object of another type yields null, and the method then returns false without
            // calling the model.
            Road RoadObject = GetRoadObject(value);
            if ((null != RoadObject))
                return this.encapsulatedObject.SeperateRoadAt(RoadObject, s, offset);

            return false;
        }

        /// <summary>
        /// This method trims the road from start by the given length
        /// </summary>
        /// <param name="value">Road element object. This also supports string value representing name of the road element object.</param>
        /// <param name="length">The length to be trimmed</param>
        public bool TrimRoadFromStart(object value, double length)
        {
            // Same resolution rule as SeparateRoadAt. The trim length is passed unchecked to the
            // model's RemoveLengthFromStart.
            Road RoadObject = GetRoadObject(value);
            if ((null != RoadObject))
                return this.encapsulatedObject.RemoveLengthFromStart(RoadObject, length);

            return false;
        }

        /// <summary>
        /// This method trims the road from end by the given length
        /// </summary>
        /// <param name="value">Road element object. This also supports string value representing name of the road element object.</param>
        /// <param name="length">The length to be trimmed</param>
        public bool TrimRoadFromEnd(object value, double length)
        {
            // Same resolution rule. The trim is done by the model's RemoveLengthFromEnd, whose
            // result is returned as is.
            Road RoadObject = GetRoadObject(value);
            if ((null != RoadObject))
                return this.encapsulatedObject.RemoveLengthFromEnd(RoadObject, length);

            return false;
        }

        /// <summary>
        /// This is an helper function which validates the path for an file
        /// </summary>
        /// <param name="path">path to be verified</param>
        /// <param name="relativePath">Relative path used to calculate the relative path</param>
        /// <param name="extension">Extension of the file in string format ex: ".txt"</param>
        private bool ValidatePath(ref string path, string relativePath = "", string extension = "")
        {
            // Rejects the path as soon as it contains any character from
            // PathExtensions.GetInvalidPathChars. This check runs before the try block, so its
            // result is a plain false, not a caught exception.
            if (path.IndexOfAny(PathExtensions.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            try
            {
                // A rooted path is left as it is. A relative one is either resolved against the
                // process's current directory or joined to relativePath. Export passes an empty
                // relativePath, so it always takes the GetFullPath branch.
                if (!System.IO.Path.IsPathRooted(path))
                {
                    if (string.IsNullOrEmpty(relativePath))
                    {
                        path = System.IO.Path.GetFullPath(path);
                    }
                    else
                    {
                        // Path.Combine does not normalise the result. For example, "maps" joined
                        // with "net" gives "maps\net", still relative if relativePath is relative.
                        path = System.IO.Path.Combine(relativePath, path);
                    }
                }

                if (!string.IsNullOrEmpty(extension))
                {
                    // The extension is compared case-insensitively, so "road.XODR" with ".xodr" is
                    // kept as it is apart from trimming. "road" becomes "road.xodr" below.
                    if (System.IO.Path.GetExtension(path).Equals(extension, StringComparison.InvariantCultureIgnoreCase))
                    {
                        path = path.Trim();
                        return true;
                    }

                    // Appends the extension after trimming. A path ending in another extension
                    // keeps it, so "road.txt" becomes "road.txt.xodr".
                    path = path.Trim() + extension;
                    return true;
                }
                // With no extension requested, only the rooted or combined path is produced,
                // without trimming.
                return true;
            }
            catch (ArgumentNullException ex)
            {
                // Each handler only writes the stack trace to the debug output and falls through
                // to return false. The order of the clauses matters to the compiler:
                // FileNotFoundException must come before IOException, and ArgumentNullException
                // before ArgumentException.
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (System.Security.SecurityException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (ArgumentException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (UnauthorizedAccessException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (System.IO.PathTooLongException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (NotSupportedException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (System.IO.IOException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }

            // Reached only when one of the catch blocks ran, which signals an unusable path. The
            // path may already have been partly rewritten by then.
            return false;
        }

        /// <summary>
        /// This helper function returns the RoadObject from the given value
        /// </summary>
        /// <param name="value">object value which can be actual road object or string representing the road name</param>
        private Road GetRoadObject(object value)
        {
            // A road wrapper is unwrapped to the model road it holds, without checking that the
            // road belongs to this network.
            RoadAutomation roadAutomation = value as RoadAutomation;
            if (null != roadAutomation)
            {
                return roadAutomation.EncapsulatedObject;
            }
            else
            {
                // A string is treated as a road name. Any other type, or null, falls through to
                // the final null.
                string roadName = value as string;
                if (null != roadName)
                {
                    // The name match uses string equality, which is case-sensitive and ordinal.
                    // With duplicate names, the first road in the collection's enumeration order
                    // wins, and no match yields null.
                    return encapsulatedObject.Roads.Where(x => x.Name == roadName).FirstOrDefault();
                }
            }
            return null;
        }

        /// <summary>
        /// Maps directly to the model's Author with no conversion. Null and empty values are passed
        /// through.
        /// </summary>
        [DataPropertyName("Author")]
        public string Author
        {
            get
            {
                return this.encapsulatedObject.Author;
            }
            set
            {
                this.encapsulatedObject.Author = value;
            }
        }

        public string CreationDate
        {
            get
            {
                // The stored creation date is turned into text with ToLongDateString, whose format
                // depends on the current thread culture. The same date may therefore read
                // differently on different machines.
                return this.encapsulatedObject.CreationDate.ToLongDateString();
            }
        }

        /// <summary>
        /// Direct pass-through to the model's Description in both directions.
        /// </summary>
        [DataPropertyName("Description")]
        public string Description
        {
            get
            {
                return this.encapsulatedObject.Description;
            }
            set
            {
                this.encapsulatedObject.Description = value;
            }
        }

        /// <summary>
        /// Read-only view of the model's name. It is exposed to COM through the explicit Name
        /// member above.
        /// </summary>
        public string Name
        {
            get
            {
                return this.encapsulatedObject.Name;
            }
        }

       
    }
}
