/*
 * Collection of environment objects. One add places an object at S and D; the other places it
 * beside the road at S with an offset and a side. Both return plain object.
 */
using System.Collections;
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMARoadEnvironmentObjects
    {
        int Count { get; }
        object Add(double S, double D);
        object AddNextToRoad(double S, double Offset, EnvironmentObjectSideInternal Side);
        IEnumerator GetEnumerator();
        object Item(int Index);
        bool Remove(object TrafficObject);
    }
}
