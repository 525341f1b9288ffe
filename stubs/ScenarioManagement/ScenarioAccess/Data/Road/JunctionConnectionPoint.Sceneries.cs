// Stand-in for the host's road data model: the scenery at a junction border.
using System;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class JunctionConnectionPoint
    {
        private JunctionConnectionPointSceneryTypes sceneryType = JunctionConnectionPointSceneryTypes.Adapt;
        private IEnvironmentSection scenery = new ESAdapt();

        /// <summary>
        /// A cutting is a batter section; the new scenery is in place before PropertyChanged reports
        /// SceneryType.
        /// </summary>
        public JunctionConnectionPointSceneryTypes SceneryType
        {
            get
            {
                return sceneryType;
            }
            set
            {
                if (sceneryType == value)
                {
                    return;
                }
                switch (value)
                {
                    case JunctionConnectionPointSceneryTypes.Adapt:
                        scenery = new ESAdapt();
                        break;
                    case JunctionConnectionPointSceneryTypes.Bridge:
                        scenery = new ESBridge();
                        break;
                    case JunctionConnectionPointSceneryTypes.Cutting:
                        scenery = new ESBatter();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value));
                }
                sceneryType = value;
                OnPropertyChanged(nameof(Scenery));
                OnPropertyChanged(nameof(SceneryType));
            }
        }

        public IEnvironmentSection Scenery
        {
            get { return scenery; }
        }
    }
}
