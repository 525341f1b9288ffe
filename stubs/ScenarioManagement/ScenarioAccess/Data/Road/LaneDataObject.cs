// Stand-in for the host's road data model: the common base of lane sections, lanes and lines, which
// report their property changes and can publish their properties as aliases.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class LaneDataObject : PropertyReferenceContainer, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value if it passes the check (a refused value keeps the old one) and reports
        /// a change.
        /// </summary>
        protected bool Set<T>(ref T field, T value, bool accepted = true, [CallerMemberName] string propertyName = null)
        {
            if (!accepted || EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
