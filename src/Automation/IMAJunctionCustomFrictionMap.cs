/*
 * COM-visible custom friction map inside a junction: unlike the road's IMACustomFrictionMap,
 * Length and Width are settable here, and the reference point is a junction surface one.
 * CustomMapType and Type are read-only.
 */
using System.Runtime.InteropServices;
using torneTec.ModelDesk.RoadGenerator.Automation.Internal;

namespace torneTec.ModelDesk.RoadGenerator.Automation
{
    [ComVisible(true)]
    public interface IMAJunctionCustomFrictionMap
    {
        CustomFrictionMapTypeInternal CustomMapType { get; }
        Double Length { get; set; }
        String Name { get; set; }
        IMAJunctionSurfaceReferencePoint ReferencePoint { get; }
        IMATable Table { get; }
        FrictionTextureTypeInternal Texture { get; set; }
        FrictionBasedSurfaceTypes Type { get; }
        Double Width { get; set; }
        Boolean AddAlias(String PropertyName);
    }
}
