// Stand-in for the host's road data model: a bridge section.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class ESBridge : EnvironmentSection, IESBridge
    {
        private double margin;
        private double height;

        public ESBridge() : base(EnvironmentSectionTypes.Bridge)
        {
        }

        public double Margin
        {
            get { return margin; }
            set { Set(ref margin, value); }
        }

        public double Height
        {
            get { return height; }
            set { Set(ref height, value); }
        }
    }
}
