namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using System;
    using System.Runtime.InteropServices;

    using torneTec.Common.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation;
    using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
    using torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation;
    using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;

    /// <summary>
    ///     read-only vector in the road network; representing the vectors start point and tangent vector
    /// </summary>
    [ComDefaultInterface(typeof(IMAReadOnlyVector))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ReadOnlyVectorAutomation : ValidElement, IMAReadOnlyVector, IReadOnlyVectorInternal
    {
        /// <summary>
        /// Redirects calls made on another thread to the thread that owns this wrapper.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();


        #region Constructors

        /// <summary>
        /// Creates a <see cref="ReadOnlyVectorAutomation"/>.
        /// </summary>
        /// <param name="vector">
        /// The spline vector that is encapsulated by this.
        /// </param>
        public ReadOnlyVectorAutomation(SplineVector vector)
        {
            // A null vector is refused because the getters read it without a check.
            if (vector == null)
            {
                throw new ArgumentNullException("vector");
            }

            this.encapsulatedObject = vector;
        }
        #endregion

        /// <summary>
        /// Called by base before invalidation happens.
        /// Releases the encapsulated object.
        /// </summary>
        protected override void DisableElement()
        {
            // After this the plain getters would fail, so only the interface members, which check
            // IsValid first, may be called by scripts.
            this.encapsulatedObject = null;
        }

        #region IPoint2DAutomation Member

        /// <summary>
        /// Returns the Tangent of the vector.
        /// </summary>
        public double Tangent
        {
            get
            {
                // The value is read from the spline vector on every call, never cached, so it
                // follows later edits of the road.
                return this.encapsulatedObject.Tangent;
            }
        }

        /// <summary>
        /// Returns the X-value of the vector.
        /// </summary>
        public double X
        {
            get
            {
                return this.encapsulatedObject.X;
            }
        }

        /// <summary>
        /// Returns the Y-value of the vector.
        /// </summary>
        public double Y
        {
            get
            {
                return this.encapsulatedObject.Y;
            }
        }
        #endregion

        #region IReadOnlyVectorSet Member

        /// <summary>
        /// Gets the Tangent.
        /// </summary>
        /// <value>The Tangent of the vector.</value>
        double IMAReadOnlyVector.Tangent
        {
            get
            {
                // Off the owner's thread the getter re-enters itself through the invoker, so the
                // checks below always run on the owner's thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    return (double)m_STAInvoker.Call(delegate () { return ((IMAReadOnlyVector)this).Tangent; });
                }
                using (new AutomationFlag())
                {
                    // A vector released by invalidation throws a COM error rather than a null
                    // reference.
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Tangent;
                }
            }
        }


        /// <summary>
        /// Gets the X.
        /// </summary>
        /// <value>The X coordinate of a vector.</value>
        double IMAReadOnlyVector.X
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return (double)m_STAInvoker.Call(delegate () { return ((IMAReadOnlyVector)this).X; });
                }
                using (new AutomationFlag())
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return X;
                }
            }
        }


        /// <summary>
        /// Gets the Y.
        /// </summary>
        /// <value>The Y coordinate of the vector.</value>
        double IMAReadOnlyVector.Y
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return (double)m_STAInvoker.Call(delegate () { return ((IMAReadOnlyVector)this).Y; });
                }
                using (new AutomationFlag())
                {
                    if (IsValid == false)
                    {
                        throw new COMException("Object is invalid.");
                    }
                    return Y;
                }
            }
        }
        #endregion

        #region IReadOnlyVectorInternal Member

        private SplineVector encapsulatedObject;
        #endregion
    }
}
