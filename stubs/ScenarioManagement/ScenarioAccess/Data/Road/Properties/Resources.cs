// Stand-in for the host's road data model: the resource strings, here the default names of the map types.
namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Properties
{
    public static partial class Resources
    {
        public static string MapTypesHeightMap
        {
            get { return "Height Map"; }
        }

        public static string MapTypesHeightSineMap
        {
            get { return "Height Sine Map"; }
        }

        public static string MapTypesTrapezoidHeightMap
        {
            get { return "Trapezoid Height Map"; }
        }

        public static string MapTypesFrictionMap
        {
            get { return "Friction Map"; }
        }

        public static string MapTypesTireMap
        {
            get { return "Tire Map"; }
        }

        public static string MapTypesTextureMap
        {
            get { return "Texture Map"; }
        }
    }
}
