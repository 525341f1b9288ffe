// Stand-in for the host's road data model: a dashed line.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class DashLine : SolidLine, IDashLine
    {
        private bool cutEndLine;
        private double lineLength = 3.0;
        private double gapLength = 6.0;

        public DashLine() : this(SingleLineTypes.Dashed)
        {
        }

        protected DashLine(SingleLineTypes type) : base(type)
        {
        }

        public bool CutEndLine
        {
            get { return cutEndLine; }
            set { Set(ref cutEndLine, value); }
        }

        /// <summary>
        /// A length that is not greater than zero is refused.
        /// </summary>
        public double LineLength
        {
            get { return lineLength; }
            set { Set(ref lineLength, value, value > 0); }
        }

        /// <summary>
        /// A length that is not greater than zero is refused.
        /// </summary>
        public double GapLength
        {
            get { return gapLength; }
            set { Set(ref gapLength, value, value > 0); }
        }
    }
}
