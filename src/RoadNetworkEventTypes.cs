namespace torneTec.ModelDesk.RoadGenerator.RoadGeneratorAutomation
{
    /// <summary>
    /// Defines the road network event types.
    /// </summary>
    public enum RoadNetworkEventTypes
    {
        /// <summary>
        /// Event loading from storage
        /// </summary>
        Download,
        /// <summary>
        /// Event saving to storage
        /// </summary>
        Save,
        /// <summary>
        /// Event saving project to storage
        /// </summary>
        SaveAs
    }
}
