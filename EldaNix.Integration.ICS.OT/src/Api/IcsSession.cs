namespace EldaNix.Integration.ICS.OT.Api
{
    /// <summary>
    /// The session opened by a SOAP login; the REST path passes no session.
    /// </summary>
    public class IcsSession : IIcsSession
    {
        public IcsSession(string fwSessionId)
        {
            FrameworkSessionId = fwSessionId;
            TeamworkSessionId = string.Empty;
        }

        public string TeamworkSessionId { get; }

        public string FrameworkSessionId { get; }
    }
}
