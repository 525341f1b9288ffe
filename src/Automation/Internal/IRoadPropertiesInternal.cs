/*
 * Road properties: a settable friction value and a tire parameter type.
 */
namespace torneTec.ModelDesk.RoadGenerator.Automation.Internal
{
    public interface IRoadPropertiesInternal
    {
        double Friction { get; set; }
        TireParameterTypesInternal TireParameter { get; set; }
    }
}
