using System;
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IFrictionSurfacesInternal
    {
        object Add(FrictionBasedSurfaceTypes Type);
        int Count { get; }
        IEnumerator GetEnumerator();
        object Item(object variable);
        bool Remove(object Surface);
    }
}
