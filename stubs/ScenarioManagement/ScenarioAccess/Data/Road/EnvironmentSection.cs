// Stand-in for the host's road data model: an environment (scenery) section of a road.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class EnvironmentSection : Element, IEnvironmentSection
    {
        private string name;
        private double length = 100.0;
        private double speedLimit;
        private ESSideSelectionTypes sideSelection;

        protected EnvironmentSection(EnvironmentSectionTypes type)
        {
            Type = type;
        }

        public EnvironmentSectionTypes Type { get; }

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        public double Length
        {
            get { return length; }
            set { Set(ref length, value); }
        }

        public double SpeedLimit
        {
            get { return speedLimit; }
            set { Set(ref speedLimit, value); }
        }

        public ESSideSelectionTypes SideSelection
        {
            get { return sideSelection; }
            set { Set(ref sideSelection, value); }
        }

        /// <summary>
        /// The one-based position in the road's section handler; 0 while the section is in none.
        /// </summary>
        public int Index { get; internal set; }

        public EnvironmentSection Previous { get; internal set; }

        /// <summary>
        /// Null for the road's end marker and for a section that is in no handler.
        /// </summary>
        public EnvironmentSection Next { get; internal set; }

        /// <summary>
        /// Sections follow each other along the road: a section starts where the one before ends.
        /// </summary>
        public double S
        {
            get { return Previous == null ? 0.0 : Previous.S + Previous.Length; }
        }
    }
}
