namespace EldaNix.Integration.ICS.OT.IcsPresence
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// The presence web service: rich presence (IM state, basic forward, telephonic
    /// availability) and telephonic availability alone, for a list of contacts.
    /// </summary>
    public interface IIcsPresenceService
    {
        event getRichPresenceCompletedEventHandler getRichPresenceCompleted;
        event getTelephonicAvailabilityCompletedEventHandler getTelephonicAvailabilityCompleted;

        string Url { get; set; }

        void getRichPresenceAsync(getRichPresenceRequest getRichPresenceRequest, object userState);
        void getTelephonicAvailabilityAsync(getTelephonicAvailabilityRequest getTelephonicAvailabilityRequest, object userState);
        void Abort();
        void Dispose();
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void getRichPresenceCompletedEventHandler(object sender, getRichPresenceCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void getTelephonicAvailabilityCompletedEventHandler(object sender, getTelephonicAvailabilityCompletedEventArgs e);
}
