// Stand-in for the host's road data model: a batter (cutting) section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESBatter : EnvironmentSection, IESBatter
    {
        private double margin;

        public ESBatter() : base(EnvironmentSectionTypes.Batter)
        {
        }

        public double Margin
        {
            get { return margin; }
            set { Set(ref margin, value); }
        }
    }
}
