// Stand-in for the host's road data model: a surface map (layer) of a road or junction, placed at its
// start point and covering Length along and Width across the road.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public abstract partial class Map<T> : NamedElement where T : MapPoint, new()
    {
        private double length = 10.0;
        private double width = 4.0;

        protected Map()
        {
            StartPoint = new T();
            StartPoint.MapType = GetType();
        }

        /// <summary>
        /// The start point; inserting the map into a layer list moves it to the key's position.
        /// </summary>
        public T StartPoint { get; private set; }

        public abstract MapTypes Type { get; }

        /// <summary>
        /// Length along the road; a value that is not positive is not taken.
        /// </summary>
        public double Length
        {
            get { return length; }
            set
            {
                if (value > 0.0)
                {
                    Set(ref length, value);
                }
            }
        }

        /// <summary>
        /// Width across the road; a value that is not positive is not taken.
        /// </summary>
        public double Width
        {
            get { return width; }
            set
            {
                if (value > 0.0)
                {
                    Set(ref width, value);
                }
            }
        }
    }
}
