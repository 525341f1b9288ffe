/*
 * Groups the friction and additional height profile surface collections behind one COM-visible
 * object. The constructor builds one wrapper of each kind from the same BaseMapHandler, and the
 * public properties return those instances. The explicit IMASurfaces members route through
 * m_STAInvoker, hold an AutomationFlag and check IsValid before casting the instances to their IMA
 * interfaces. DisableElement invalidates both wrappers together.
 */
namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.RoadGenerator.Data;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents the different map types in the <b>Surfaces</b> folder.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IMASurfaces))]
    public class SurfacesAutomation : ValidElement, ISurfacesInternal
        ,IMASurfaces
    {
        #region Debug interface properties
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaces.Friction"/> for more information.
        /// </summary>
        IMAFrictionSurfaces IMASurfaces.Friction
        {
            get
            {
                // A call that needs the invoker is wrapped in a delegate that re-enters this
                // getter and is passed to m_STAInvoker.Call. Otherwise the flag is set and
                // validity is checked, and an invalid object fails with a COMException.
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<IMAFrictionSurfaces> CallFunc = () => ((IMASurfaces)this).Friction;
                    return m_STAInvoker.Call(CallFunc);
                }

                using (new AutomationFlag(true))
                {
                    if(IsValid)
                    {
                        // The internal property's IFrictionSurfacesInternal result is cast to
                        // IMAFrictionSurfaces; it is always the instance created in the
                        // constructor.
                        return (IMAFrictionSurfaces)((ISurfacesInternal)this).Friction;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.IMASurfaces.AdditionalHeightProfile"/> for more information.
        /// </summary>
        IMAAdditionalHeightProfileSurfaces IMASurfaces.AdditionalHeightProfile
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)	//For e.g. external call
                {
                    STAInvoker.STACallWrapper<IMAAdditionalHeightProfileSurfaces> CallFunc = () => ((IMASurfaces)this).AdditionalHeightProfile;
                    return m_STAInvoker.Call(CallFunc);
                }
                            
                using (new AutomationFlag(true))
                {
                    if (IsValid)
                    {
                        return (IMAAdditionalHeightProfileSurfaces)((ISurfacesInternal)this).AdditionalHeightProfile;
                    }

                    throw new COMException("Object is invalid.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Initializes the new instance of the <see cref="SurfacesAutomation">SurfacesAutomation</see> class.
        /// </summary>
        /// <param name="BaseMapHandler">The map handler.</param>
        public SurfacesAutomation(BaseMapHandler BaseMapHandler)
        {
            // A null handler is rejected before either child wrapper is built, so no child is ever
            // created from a null handler.
            if (BaseMapHandler == null)
            {
                throw new System.ArgumentNullException("BaseMapHandler");
            }
            // Both children share the one handler; each is created once and returned unchanged by
            // its property for the lifetime of this object.
            m_FrictionSurfacesAutomation = new FrictionSurfacesAutomation(BaseMapHandler);
            m_AdditionalHeightProfileSurfacesAutomation = new AdditionalHeightProfileSurfacesAutomation(BaseMapHandler);
        }

        /*  ---- Attributes ----- */

        private FrictionSurfacesAutomation m_FrictionSurfacesAutomation;
        private AdditionalHeightProfileSurfacesAutomation m_AdditionalHeightProfileSurfacesAutomation;
        /// <summary>
        /// Per-instance invoker, checked first by both explicit IMASurfaces getters.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /*   ---- Properties ---- */

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ISurfacesInternal.AdditionalHeightProfile"></see> for more information.
        /// </summary>
        public IAdditionalHeightProfileSurfacesInternal AdditionalHeightProfile
        {
            get {
                return m_AdditionalHeightProfileSurfacesAutomation;
            }
        }

        /// <summary>
        /// See <see cref="torneTec.ModelDesk.RoadGenerator.Automation.Internal.ISurfacesInternal.Friction"></see> for more information.
        /// </summary>
        public IFrictionSurfacesInternal Friction
        {
            get
            {
                return m_FrictionSurfacesAutomation;
            }
        }

        /*  ---- Methods -----  */

        protected override void DisableElement()
        {
            // Both children are invalidated together, so neither collection stays marked valid
            // once this surfaces object is disabled.
            m_FrictionSurfacesAutomation.IsValid = false;
            m_AdditionalHeightProfileSurfacesAutomation.IsValid = false;
        }
    }
}
