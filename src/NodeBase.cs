using System;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// base class of nodes
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class NodeBase : AliasElement
    {

        #region ctor

        /// <summary>
        /// initializing ctor
        /// </summary>
        /// <param name="node">node data object</param>
        protected NodeBase(Node node) : base(node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The property has a public setter, so outside code can swap or clear the node;
            // DisableElement also nulls it.
            this.EncapsulatedObject = node;
        }
        #endregion

        #region properties

        /// <summary>
        /// the encapsulating data object
        /// </summary>
        public Node EncapsulatedObject { get; set; }

        #endregion

        #region ci overrides

        /// <summary>
        /// dispose the data object
        /// </summary>
        protected override void DisableElement()
        {
            // After this any member that reads the node gets null.
            this.EncapsulatedObject = null;
            base.DisableElement();
        }
        #endregion
    }
}
