/*
 * Wraps a road or junction of the road network for scripting, passing name, author, description
 * and the lane-link reset straight to the data element. Subclasses supply the connection points
 * and surface collections. Once DisableElement clears the reference, every member that reads the
 * element throws NullReferenceException.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    using Data = torneTec.ScenarioManagement.ScenarioAccess.Data;
    /// <summary>
    /// Manages access to elements of the class ASAM::RoadNetworkElement.
    /// </summary>
    [ComVisible(false)]
    public abstract class RoadNetworkElementAutomation : AliasElement, IRoadNetworkElementInternal
    {
        /// <summary>
        /// Public and set by the constructor; DisableElement sets it to null.
        /// </summary>
        public Data.Road.Interfaces.IRoadNetworkElement encapsulatedObject;

        public abstract IConnectionPointsInternal ConnectionPoints { get; }

        public abstract ISurfacesInternal Surface { get; }

        protected RoadNetworkElementAutomation(Data.Road.Interfaces.IRoadNetworkElement element) : base(element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("RoadNetworkElement");
            }
            encapsulatedObject = element;
        }

        protected override void DisableElement()
        {
            encapsulatedObject = null;
            base.DisableElement();
        }

        [DataPropertyName("Author")]
        public string Author
        {
            get
            {
                return encapsulatedObject.Author;
            }

            set
            {
                encapsulatedObject.Author = value;
            }
        }

        /// <summary>
        /// Read-only. It is formatted with ToLongDateString, so the text follows the current
        /// culture's long date pattern and leaves out the time of day.
        /// </summary>
        public string CreationDate
        {
            get
            {
                return encapsulatedObject.CreationDate.ToLongDateString();
            }
        }

        [DataPropertyName("Description")]
        public string Description
        {
            get
            {
                return encapsulatedObject.Description;
            }

            set
            {
                encapsulatedObject.Description = value;
            }
        }

        [DataPropertyName("Name")]
        public string Name
        {
            get
            {
                return encapsulatedObject.Name;
            }
            // Setting the current name does nothing. Otherwise the new name is written and read
            // back. If the element still has the old name, for example renaming R1 to R2 while the
            // element still reads R1 afterwards, the setter treats the name as not unique and
            // throws a COMException.
            set
            {
                if (value != Name)
                {
                    string oldName = Name;

                    encapsulatedObject.Name = value;
                    if (Name == oldName)
                    {
                        throw new COMException("Name is not unique.");
                    }
                }
            }
        }

        public RoadNetworkElementTypesInternal Type
        {
            get
            {
                // Only roads and junctions are mapped; any other network type throws
                // ArgumentOutOfRangeException.
                switch (encapsulatedObject.RoadNetworkTypes)
                {
                    case Data.Road.Interfaces.RoadNetworkTypes.Road:
                        {
                            return RoadNetworkElementTypesInternal.Road;
                        }

                    case Data.Road.Interfaces.RoadNetworkTypes.Junction:
                        {
                            return RoadNetworkElementTypesInternal.Junction;
                        }

                    default:
                        {
                            throw new ArgumentOutOfRangeException("Type is not set.");
                        }
                }
            }
        }

        public void ResetLaneLinksToDefault()
        {
            encapsulatedObject.ResetLaneLinksToDefault();
        }
    }
}
