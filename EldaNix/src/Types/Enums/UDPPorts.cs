/*
 * Names the UDP port numbers used by the program.
 */
namespace EldaNix.Types.Enums
{
    public enum UDPPorts
    {
        Debug = 55000,
        WebSvcNotification = 55100,
        ExternalAPI = 55200,
        /// <summary>
        /// The three notification ports that follow take 55333, 55334 and 55335 in turn.
        /// </summary>
        GroupWiseCallbackNotifications = 55333,
        GroupWiseAgentNotification = 55334,
        FirstClassAgentNotification = 55335
    }
}
