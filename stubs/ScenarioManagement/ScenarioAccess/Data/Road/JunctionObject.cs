// Stand-in for the host's road data model: an environment object placed in a junction.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionObject : EnvironmentObject
    {
        private double relativeX;
        private double relativeY;

        public JunctionObject(Junction owner)
        {
            Owner = owner;
        }

        public Junction Owner { get; }

        /// <summary>
        /// The X position relative to the junction's reference point.
        /// </summary>
        public double RelativeX
        {
            get { return relativeX; }
            set { Set(ref relativeX, value); }
        }

        /// <summary>
        /// The Y position relative to the junction's reference point.
        /// </summary>
        public double RelativeY
        {
            get { return relativeY; }
            set { Set(ref relativeY, value); }
        }
    }
}
