// Stand-in for the host's road data model: a dashed line whose gaps are drawn in a second color.
using System.Drawing;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class BicolorLine : DashLine, IBicolorLine
    {
        private Color gapColor = Color.Red;

        public BicolorLine() : base(SingleLineTypes.Bicolor)
        {
        }

        public Color GapColor
        {
            get { return gapColor; }
            set { Set(ref gapColor, value); }
        }
    }
}
