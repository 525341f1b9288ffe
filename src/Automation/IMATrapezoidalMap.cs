using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMATrapezoidalMap
    {
        double Angle { get; set; }
        double Distance { get; set; }
        double Height { get; set; }
        double HeightReached { get; }
        double Length { get; set; }
        int MaxProfileCount { get; }
        string Name { get; set; }
        int ProfileCount { get; set; }
        double ProfileLength { get; set; }
        IMARoadReferencePointBasic ReferencePoint { get; }
        HeightBasedSurfaceTypes Type { get; }
        double Width { get; set; }
        bool AddAlias(string PropertyName);
    }
}
