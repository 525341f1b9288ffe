// Stand-in for the host's road data model: the common base of the points of a road profile (height and lateral slope points), placed by S.
using System.ComponentModel;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class ProfilePoint : PropertyReferenceContainer, INotifyPropertyChanged
    {
        private double s;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The profile that holds this point, if any.
        /// </summary>
        internal object Owner { get; set; }

        /// <summary>
        /// Distance from the road start; a profile point cannot lie before the start, so a negative
        /// value is stored as 0.
        /// </summary>
        public double S
        {
            get { return s; }
            set
            {
                double newValue = value < 0.0 ? 0.0 : value;
                if (newValue != s)
                {
                    s = newValue;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("S"));
                }
            }
        }
    }
}
