namespace EldaNix.Integration.ICS.OT.Api
{
    /// <summary>
    /// A user state change pushed to the SOAP notification listener, e.g. ("jdoe", "BUSY").
    /// </summary>
    public class UserStateModifiedRequest
    {
        public string LoginName { get; set; }
        public string State { get; set; }
    }
}
