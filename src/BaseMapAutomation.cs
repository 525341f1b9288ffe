/*
 * Base for automation wrappers around a Map<T>, which is also handed to AliasElement as the alias
 * container. It exposes the map's StartPoint and forwards Name to the map. After DisableElement
 * the map reference is null.
 */
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;
using System.Runtime.InteropServices;

namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    [ComVisible(false)]
    public abstract class BaseMapAutomation<T> : AliasElement where T : MapPoint, new()
    {
        public BaseMapAutomation(Map<T> RoadMap)
            : base(RoadMap)
        {
            if (RoadMap is null)
            {
                throw new ArgumentNullException(nameof(RoadMap));
            }
            EncapsulatedObject = RoadMap;
        }

        protected override void DisableElement()
        {
            // Clears this class's reference first, then lets AliasElement clear its container
            // reference.
            this.EncapsulatedObject = null;
            base.DisableElement();
        }

        internal Map<T> EncapsulatedObject { get; private set; }

        internal T MapPoint
        {
            get
            {
                return this.EncapsulatedObject.StartPoint;
            }
        }

        /// <summary>
        /// The attribute lets AddAlias("Name") map to the data property "Name".
        /// </summary>
        [DataPropertyName(nameof(Name))]
        public string Name
        {
            get
            {
                return this.EncapsulatedObject.Name;
            }
            set
            {
                this.EncapsulatedObject.Name = value;
            }
        }
    }
}
