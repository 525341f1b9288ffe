// Stand-in for the host's road data model: the V2X properties of a lane.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class V2XLaneProperties : Element, IV2XLaneProperties
    {
        private double radius = 2.0;
        private int numberOfGridPoints = 10;
        private V2XLaneAttributeType laneAttribute;
        private V2XLaneSharingType laneSharing;
        private int signalGroupID;

        /// <summary>
        /// A radius that is not positive is not taken.
        /// </summary>
        public double Radius
        {
            get
            {
                return radius;
            }
            set
            {
                if (value > 0.0)
                {
                    Set(ref radius, value);
                }
            }
        }

        /// <summary>
        /// Fewer than two grid points are not taken.
        /// </summary>
        public int NumberOfGridPoints
        {
            get
            {
                return numberOfGridPoints;
            }
            set
            {
                if (value >= 2)
                {
                    Set(ref numberOfGridPoints, value);
                }
            }
        }

        public V2XLaneAttributeType LaneAttribute
        {
            get { return laneAttribute; }
            set { Set(ref laneAttribute, value); }
        }

        public V2XLaneSharingType LaneSharing
        {
            get { return laneSharing; }
            set { Set(ref laneSharing, value); }
        }

        /// <summary>
        /// A negative ID is not taken.
        /// </summary>
        public int SignalGroupID
        {
            get
            {
                return signalGroupID;
            }
            set
            {
                if (value >= 0)
                {
                    Set(ref signalGroupID, value);
                }
            }
        }

        /// <summary>
        /// Sets the given flags; false when no flag is given.
        /// </summary>
        public bool AddLaneSharingType(V2XLaneSharingType laneSharingType)
        {
            if (laneSharingType == V2XLaneSharingType.NONE)
            {
                return false;
            }
            LaneSharing = laneSharing | laneSharingType;
            return true;
        }

        /// <summary>
        /// Clears the given flags; false when none of them was set.
        /// </summary>
        public bool RemoveLaneSharingType(V2XLaneSharingType laneSharingType)
        {
            if ((laneSharing & laneSharingType) == 0)
            {
                return false;
            }
            LaneSharing = laneSharing & ~laneSharingType;
            return true;
        }
    }
}
