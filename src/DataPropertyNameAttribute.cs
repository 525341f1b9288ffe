/*
 * Marks a wrapper property with the data-side name AliasElement uses for aliases. When no name is
 * given, CallerMemberName supplies the annotated member's name.
 */
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(false)]
    public class DataPropertyNameAttribute : Attribute
    {
        public string PropertyName { get; }

        public DataPropertyNameAttribute([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyName = propertyName;
        }
    }
}
