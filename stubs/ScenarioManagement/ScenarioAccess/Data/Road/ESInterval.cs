// Stand-in for the host's road data model: a scenery item repeated along the road at an interval.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ESInterval : ESCustomItem
    {
        public double InitialOffset { get; set; }

        public double Interval { get; set; }
    }
}
