// Stand-in for the host's road data model: what roads and junctions have in common.
using System;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Road.Interfaces
{
    public partial interface IRoadNetworkElement : IPropertyReferenceContainer
    {
        string Name { get; set; }

        string Author { get; set; }

        string Description { get; set; }

        DateTime CreationDate { get; }

        RoadNetworkTypes RoadNetworkTypes { get; }

        void ResetLaneLinksToDefault();
    }
}
