// Stand-in for the host's road data model: a user signal of the network (an alias, a comment and a value).
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class UserSignal : Element
    {
        private string alias;
        private string comment;
        private double value;
        private int index;

        public UserSignal(string alias = "", string comment = "", double value = 0.0)
        {
            this.alias = alias;
            this.comment = comment;
            this.value = value;
        }

        public string Alias
        {
            get { return alias; }
            set { Set(ref alias, value); }
        }

        public string Comment
        {
            get { return comment; }
            set { Set(ref comment, value); }
        }

        public double Value
        {
            get { return value; }
            set { Set(ref this.value, value); }
        }

        /// <summary>
        /// The signal's position in its list; the list keeps it up to date.
        /// </summary>
        public int Index
        {
            get { return index; }
            internal set { Set(ref index, value); }
        }
    }
}
