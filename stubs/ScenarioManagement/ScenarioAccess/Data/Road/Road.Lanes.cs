// Stand-in for the host's road data model: the lane sections of a road, which follow the road's lane
// counts (oncoming lanes on the left, direct lanes on the right), and its default lane links.
using System.ComponentModel;
using torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road
{
    public partial class Road
    {
        private LaneSectionHandler laneSections;

        public LaneSectionHandler LaneSections
        {
            get
            {
                if (laneSections == null)
                {
                    laneSections = new LaneSectionHandler(this);
                    ApplyLaneCounts();
                    PropertyChanged += Road_LaneCountChanged;
                }

                return laneSections;
            }
        }

        /// <summary>
        /// Links each lane to the lane of the same index in the next section, and at a connection to
        /// another road to the lane of the same index there (the opposite index where the roads run
        /// against each other), both ways; all other links of the road's lanes go.
        /// </summary>
        partial void ResetLaneLinks()
        {
            LaneSectionHandler sections = LaneSections;
            foreach (LaneSection section in sections)
            {
                section.RemoveAllLaneLinks();
            }

            for (int i = 0; i < sections.Count - 2; i++)
            {
                foreach (Lane lane in sections[i].Lanes)
                {
                    lane.AddSuccessorLaneLink(lane.LaneIndex, true, null, AllowedManeuverType.Straight);
                }
            }

            if (EndConnectionPoint.CounterPart is RoadConnectionPoint next)
            {
                foreach (Lane lane in sections[sections.Count - 2].Lanes)
                {
                    lane.AddSuccessorLaneLink(next.IsStart ? lane.LaneIndex : -lane.LaneIndex, true, EndConnectionPoint, AllowedManeuverType.Straight);
                }
            }

            if (StartConnectionPoint.CounterPart is RoadConnectionPoint previous)
            {
                foreach (Lane lane in sections[0].Lanes)
                {
                    lane.AddPredecessorLaneLink(previous.IsStart ? -lane.LaneIndex : lane.LaneIndex, true, StartConnectionPoint, AllowedManeuverType.Straight);
                }
            }
        }

        private void Road_LaneCountChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DirectLanes) || e.PropertyName == nameof(OncomingLanes))
            {
                ApplyLaneCounts();
            }
        }

        private void ApplyLaneCounts()
        {
            foreach (LaneSection section in laneSections)
            {
                section.SetLaneCounts(OncomingLanes, DirectLanes);
            }
        }
    }
}
