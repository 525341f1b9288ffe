// Stand-in for the host's road data model: a junction path together with the result of its check.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.DefaultValues;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class CheckedTrajectory : ICheckedTrajectory
    {
        public CheckedTrajectory(ITrajectory trajectory)
        {
            Trajectory = trajectory;
        }

        public ITrajectory Trajectory { get; }

        /// <summary>
        /// A path is valid while its start and end connection points lie apart.
        /// </summary>
        public bool IsValid
        {
            get { return Trajectory.Length > DefaultValue.Instance.GeneralSettings.MinimalDoubleValue; }
        }
    }
}
