// Stand-in for the host's road data model: the base of data objects that report property changes.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using torneTec.ScenarioManagement.ScenarioAccess.Data.AliasSupport;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class Element : PropertyReferenceContainer, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
