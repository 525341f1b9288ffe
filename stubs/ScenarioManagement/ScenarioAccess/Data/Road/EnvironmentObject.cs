// Stand-in for the host's road data model: the common part of road and junction environment objects.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class EnvironmentObject : PropertyReferenceContainer, IEnvironmentObject, INotifyPropertyChanged
    {
        private string name;
        private string description;
        private int id;
        private int? parentID;
        private int streamId;
        private string trafficObjectPath;
        private ITrafficObject trafficObject;
        private bool useLaneMapping;
        private int[] laneMapping = new int[0];
        private double x;
        private double y;
        private double z;
        private double relativeZ;
        private double angleX;
        private double angleY;
        private double angleZ;
        private double relativeAngleX;
        private double relativeAngleY;
        private double relativeAngleZ;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        public string Description
        {
            get { return description; }
            set { Set(ref description, value); }
        }

        public int ID
        {
            get { return id; }
            set { Set(ref id, value); }
        }

        /// <summary>
        /// Null where the object has no parent.
        /// </summary>
        public int? ParentID
        {
            get { return parentID; }
            set { Set(ref parentID, value); }
        }

        public int StreamId
        {
            get { return streamId; }
            set { Set(ref streamId, value); }
        }

        /// <summary>
        /// Setting the path resolves TrafficObject through the traffic object service the host
        /// registered; a path the service does not know leaves TrafficObject null.
        /// </summary>
        public string TrafficObjectPath
        {
            get
            {
                return trafficObjectPath;
            }
            set
            {
                Set(ref trafficObjectPath, value);
                Set(ref trafficObject, TrafficObjectServiceHolder.Resolve(value), nameof(TrafficObject));
            }
        }

        public ITrafficObject TrafficObject
        {
            get { return trafficObject; }
        }

        public bool UseLaneMapping
        {
            get { return useLaneMapping; }
            set { Set(ref useLaneMapping, value); }
        }

        /// <summary>
        /// The lanes the object is mapped to; null is stored as no lanes.
        /// </summary>
        public int[] LaneMapping
        {
            get { return laneMapping; }
            set { Set(ref laneMapping, value == null ? new int[0] : (int[])value.Clone()); }
        }

        public virtual double X
        {
            get { return x; }
            set { Set(ref x, value); }
        }

        public virtual double Y
        {
            get { return y; }
            set { Set(ref y, value); }
        }

        /// <summary>
        /// The absolute height.
        /// </summary>
        public double Z
        {
            get { return z; }
            set { Set(ref z, value); }
        }

        /// <summary>
        /// The height above the ground.
        /// </summary>
        public double RelativeZ
        {
            get { return relativeZ; }
            set { Set(ref relativeZ, value); }
        }

        public double AngleX
        {
            get { return angleX; }
            set { Set(ref angleX, value); }
        }

        public double AngleY
        {
            get { return angleY; }
            set { Set(ref angleY, value); }
        }

        public double AngleZ
        {
            get { return angleZ; }
            set { Set(ref angleZ, value); }
        }

        public double RelativeAngleX
        {
            get { return relativeAngleX; }
            set { Set(ref relativeAngleX, value); }
        }

        public double RelativeAngleY
        {
            get { return relativeAngleY; }
            set { Set(ref relativeAngleY, value); }
        }

        public double RelativeAngleZ
        {
            get { return relativeAngleZ; }
            set { Set(ref relativeAngleZ, value); }
        }

        /// <summary>
        /// Puts the object back on the ground: no height above it, and the stand-in's ground is at
        /// height 0.
        /// </summary>
        public void ResetZValue()
        {
            RelativeZ = 0.0;
            Z = 0.0;
        }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
