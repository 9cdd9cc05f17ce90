namespace EldaNix.Integration.ICS.OT.Api.Rest
{
    /// <summary>
    /// List of record states.
    /// </summary>
    public enum RecordState
    {
        /// <summary>
        /// Paused record state.
        /// </summary>
        PAUSED,

        /// <summary>
        /// In-progress record state.
        /// </summary>
        RECORDING
    }
}
