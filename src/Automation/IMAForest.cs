/*
 * COM-visible forest settings: an Enabled switch, a settable Width and a ForestDensityTypeInternal
 * density, plus AddAlias.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAForest
    {
        ForestDensityTypeInternal Density { get; set; }
        bool Enabled { get; set; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
