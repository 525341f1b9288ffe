// Stand-in for the host's road data model: the base of data objects that carry a name.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class NamedElement : Element
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }
    }
}
