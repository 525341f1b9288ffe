// Stand-in for the host's road data model: a scenery item of a given width that a section always has.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ESMandatoryItem : ESBaseItem
    {
        public double Width { get; set; }
    }
}
